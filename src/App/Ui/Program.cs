/*
 * Picks how the app runs. With no arguments it shows the defragmenter's main window and runs the
 * message loop until that window closes. With arguments it hands the first one to a TrayMenu as
 * the target path, starts a defrag, and keeps the process alive with a message loop that has no
 * main form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Ui
{
	/// <summary>
	/// The start: the main window, or with a path the command-line tray mode
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// WinForms needs a single-threaded apartment on the UI thread for COM-based features such
		/// as the clipboard and common dialogs.
		/// </summary>
		[STAThread]
		static void Main(string[] args){
			if(args.Length == 0){
				Application.Run(new Defragmenter.Form1());
				return;
			}
			TrayMenu tray = new TrayMenu();
			// Only the first argument is used; any further ones are ignored.
			tray.SetTargetPath(args[0]);
			tray.StartDefrag();
			// Without a form, this loop does not end when a window closes; it returns only once
			// Application.Exit or ExitThread is called.
			Application.Run();
		}

		internal static void SetVisible(ToolStrip toolStrip, bool value, int key1, int key2){
			toolStrip.Visible = value;
		}

		internal static void SetTabIndex(Control control, int value, int key1, int key2){
			control.TabIndex = value;
		}

		internal static void SetTabStop(Control control, bool value, int key1, int key2){
			control.TabStop = value;
		}

		internal struct AboutControls {
			internal IContainer Components;
			internal PictureBox LogoPictureBox;
			internal Label TitleLabel;
			internal Label SubtitleLabel;
			internal Label VersionLabel;
			internal Label CopyrightLabel;
			internal Label DescriptionLabel;
			internal Label DetailLabel;
			internal Label StatusLabel;
			internal Button OkButton;
		}
	}
}
