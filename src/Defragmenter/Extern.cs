/*
 * Wraps a native defragmentation library and gathers small helpers for the tray UI. The helpers
 * hand their work straight to WinForms, Marshal and settings calls, and ignore their two int keys
 * except where the XOR of the keys picks which property to use. The native side takes a map size
 * at start-up, then a one-character command and drive letter plus a callback that receives
 * STATISTIC records. Progress, the cluster map and error text can be polled, and a run can be
 * stopped or the library unloaded.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;


namespace Defragmenter
{
	public class Extern
	{
		public class ErrCodes
		{
			// Native API return codes
			public const int UDEFRAG_UNKNOWN_ERROR        = -1;
			public const int UDEFRAG_ALREADY_RUNNING      = -2;
			public const int UDEFRAG_W2K_4KB_CLUSTERS     = -3;
			public const int UDEFRAG_NO_MEM               = -4;
			public const int UDEFRAG_CDROM                = -5;
			public const int UDEFRAG_REMOTE               = -6;
			public const int UDEFRAG_ASSIGNED_BY_SUBST    = -7;
			public const int UDEFRAG_REMOVABLE            = -8;

			/// <summary>
			/// ErrCodes keeps no state of its own, so there is nothing to prepare here.
			/// </summary>
			internal static void EnsureInitialized()
			{
			}

			/// <summary>
			/// Appends item to the collection and never reads key1 or key2, as with the other
			/// pass-through helpers here.
			/// </summary>
			internal static void AddItem(ToolStripItemCollection items, ToolStripItem item, int key1, int key2)
			{
				items.Add(item);
			}

			internal static string JoinStrings(string first, string second, int key1, int key2)
			{
				return first + second;
			}

			internal static Color GetControlColor(int key1, int key2)
			{
				return SystemColors.Control;
			}

			/// <summary>
			/// Writes state into cell (x, y) through the map control's two-index indexer.
			/// </summary>
			internal static void SetCluster(MapControl.MapControl map, int x, int y, int state, int key1, int key2)
			{
				map[x, y] = state;
			}

			/// <summary>
			/// Memory from AllocHGlobal is not collected by the garbage collector, so each buffer
			/// must be freed with Marshal.FreeHGlobal; such a buffer suits udefrag_get_map.
			/// </summary>
			internal static IntPtr AllocateHGlobal(int size, int key1, int key2)
			{
				return Marshal.AllocHGlobal(size);
			}

			/// <summary>
			/// Reads up to the first zero byte as ANSI text; a zero pointer yields null rather than
			/// an empty string.
			/// </summary>
			internal static string PtrToAnsiString(IntPtr ptr, int key1, int key2)
			{
				return Marshal.PtrToStringAnsi(ptr);
			}

			internal static char[] StringToChars(string text, int key1, int key2)
			{
				return text.ToCharArray();
			}

			/// <summary>
			/// Holds the tray icon, its context menu and the menu's label, progress and button
			/// items together with the caption, status text, item count and drive letters they
			/// show.
			/// </summary>
			internal struct TrayState
			{
				internal App.Ui.ComponentContainer Components;
				internal NotifyIcon TrayIcon;
				internal ContextMenuStrip TrayMenu;
				internal ToolStripLabel StatusLabel;
				internal ToolStripLabel PercentLabel;
				internal ToolStripProgressBar ProgressBar;
				internal ToolStripSeparator Separator;
				internal ToolStripButton ActionButton;
				internal bool HasPath;
				internal string Caption;
				internal string StatusText;
				internal int ItemCount;
				internal char[] Drives;
			}
		}

		/// <summary>
		/// Stand-in for the decoder of the program's hidden strings: it decodes nothing and gives
		/// an empty text for every call.
		/// </summary>
		public static string DecodeString(int id, int key)
		{
			return string.Empty;
		}

		/// <summary>
		/// With key1 = 10 and key2 = 20, 10 ^ 20 is 30, so the drive's name is returned.
		/// </summary>
		internal static string GetDriveProperty(DriveInfo drive, int key1, int key2)
		{
			// 30 gives the drive's name, any other value its label.
			if ((key2 ^ key1) == 30)
				return drive.Name;
			return drive.VolumeLabel;
		}

		internal static void SetColor(Control control, Color color, int key1, int key2)
		{
			// 120 sets the text colour, any other value the background.
			if ((key2 ^ key1) == 120)
				control.ForeColor = color;
			else
				control.BackColor = color;
		}

		internal static void AddClickHandler(Control control, EventHandler handler, int key1, int key2)
		{
			control.Click += handler;
		}

		internal static void SetContextMenu(NotifyIcon icon, ContextMenuStrip menu, int key1, int key2)
		{
			icon.ContextMenuStrip = menu;
		}

		internal static void SetDimension(ToolStripItem item, int value, int key1, int key2)
		{
			// 89 sets the width, any other value the height.
			if ((key2 ^ key1) == 89)
				item.Width = value;
			else
				item.Height = value;
		}

		internal static ToolStripItem GetClickedItem(ToolStripItemClickedEventArgs e, int key1, int key2)
		{
			return e.ClickedItem;
		}

		internal static void ShowMessage(string text, int key1, int key2)
		{
			MessageBox.Show(text);
		}

		/// <summary>
		/// Returns a wrapper whose reads and writes are synchronized, so settings can be shared
		/// across threads.
		/// </summary>
		internal static SettingsBase SynchronizeSettings(SettingsBase settings, int key1, int key2)
		{
			return SettingsBase.Synchronized(settings);
		}

		internal static string ReadAnsiString(IntPtr ptr, int length, int key1, int key2)
		{
			// Reads exactly length bytes and does not stop at a zero byte, unlike the one-argument
			// overload.
			return Marshal.PtrToStringAnsi(ptr, length);
		}

		// Structures for exchanging of data

		[StructLayout(LayoutKind.Sequential)]
		public struct STATISTIC
		{
			/// <summary>
			/// Sequential layout means field order and types must match the native structure
			/// exactly; reordering or retyping a field shifts every later field.
			/// </summary>
			public Int64 total_space;
			public Int64 free_space;
			public Int64 clusters_per_256k;
			public Int64 bytes_per_cluster;
			public Int64 mft_size;
			public Int64 total_moves;
			/// <summary>
			/// A double sits between the Int64 fields, so it must not be changed to an integer
			/// type.
			/// </summary>
			public double time;
			public Int64 fragmented;
			public Int64 fragments;
			public Int64 filecounter;
			public Int64 dircounter;
			public Int64 compressedcounter;
			public Int64 mftfragmented;
			public IntPtr clusterMap;
			public IntPtr eraseClusterMap;
			public int udefrag_status;
		}
		
		/// <summary>
		/// A delegate passed to native code must stay referenced from managed code while the
		/// library can still call it, or the garbage collector may free it.
		/// </summary>
		public delegate int STATUPDATEPROC(ref STATISTIC pstat);
				
		// DLL exports

		[DllImport("softdefrag.dll", EntryPoint = "sd_initialize", CallingConvention = CallingConvention.StdCall)]
		public static extern int udefrag_init(Int64 map_size);

		[DllImport("softdefrag.dll", EntryPoint = "sd_dispose", CallingConvention = CallingConvention.StdCall)]
		public static extern int udefrag_unload();

		[DllImport("softdefrag.dll", EntryPoint = "sd_stop", CallingConvention = CallingConvention.StdCall)]
		public static extern int udefrag_stop();
		
		/// <summary>
		/// With the default ANSI character set, each char argument is marshalled as a single byte.
		/// </summary>
		[DllImport("softdefrag.dll", EntryPoint = "sd_execute", CallingConvention = CallingConvention.StdCall)]
		public static extern int udefrag_send_cmd(char cmd, char drive, STATUPDATEPROC callback);
		
		/// <summary>
		/// Fills pstat and percentage in place through the references.
		/// </summary>
		[DllImport("softdefrag.dll", EntryPoint = "sd_get_status1", CallingConvention = CallingConvention.StdCall)]
		public static extern int udefrag_get_progress(ref STATISTIC pstat, ref double percentage);
		
		[DllImport("softdefrag.dll", EntryPoint = "sd_get_status2", CallingConvention = CallingConvention.StdCall)]
		public static extern int udefrag_get_map(IntPtr buffer, int size);
		
		/// <summary>
		/// Returns a pointer to ANSI text, to be read with one of the PtrToStringAnsi helpers
		/// above.
		/// </summary>
		[DllImport("softdefrag.dll", EntryPoint = "sd_error2string", CallingConvention = CallingConvention.StdCall)]
		public static extern IntPtr udefrag_get_error(int err_code);
	}
}
