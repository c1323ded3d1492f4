/*
 * Static helpers that each perform one WinForms, colour, string or file-system step and take two
 * trailing int keys. PathExists is the only one whose result depends on the keys: it XORs them to
 * choose between a file check and a folder check. The class derives from Container, so it can also
 * own disposable components.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace App.Ui
{
	/// <summary>
	/// Holds the tray mode's icon and menu
	/// </summary>
	internal sealed class ComponentContainer : Container
	{
		internal static string ConcatStrings(string first, string second, string third, string fourth, int key1, int key2){
			return string.Concat(first, second, third, fourth);
		}

		internal static object GetTag(ToolStripItem item, int key1, int key2){
			return item.Tag;
		}

		/// <summary>
		/// Color.FromArgb with three components gives an opaque colour (alpha 255), and it throws
		/// ArgumentException when any component is outside 0 to 255.
		/// </summary>
		internal static Color MakeColor(int r, int g, int b, int key1, int key2){
			return Color.FromArgb(r, g, b);
		}

		internal static bool PathExists(string path, int key1, int key2){
			// 32 looks for a file, any other value for a folder.
			if((key2 ^ key1) == 32)
				return File.Exists(path);
			return Directory.Exists(path);
		}

		internal static void SetControlSize(Control control, Size size, int key1, int key2){
			control.Size = size;
		}

		/// <summary>
		/// The flag is applied to AutoSize; true lets the control size itself to its content.
		/// </summary>
		internal static void SetControlState(Control control, bool value, int key1, int key2){
			control.AutoSize = value;
		}

		internal static void SetPictureImage(PictureBox pictureBox, Image image, int key1, int key2){
			pictureBox.Image = image;
		}

		internal static void SetPictureSizeMode(PictureBox pictureBox, PictureBoxSizeMode mode, int key1, int key2){
			pictureBox.SizeMode = mode;
		}
	}
}
