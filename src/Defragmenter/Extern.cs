using System;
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
		}

		// Structures for exchanging of data

		[StructLayout(LayoutKind.Sequential)]
		public struct STATISTIC
		{
			/// <summary>
			/// Field order and types must match the native structure exactly, because sequential
			/// layout maps them one to one. The IntPtr fields change size with process bitness.
			/// </summary>
			public Int64 total_space;
			public Int64 free_space;
			public Int64 clusters_per_256k;
			public Int64 bytes_per_cluster;
			public Int64 mft_size;
			public Int64 total_moves;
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
		/// If the engine calls back after sd_execute returns, keep this delegate referenced, or the
		/// collector may free it.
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
		/// With the default ANSI character set, each char goes to the engine as one byte.
		/// </summary>
		[DllImport("softdefrag.dll", EntryPoint = "sd_execute", CallingConvention = CallingConvention.StdCall)]
		public static extern int udefrag_send_cmd(char cmd, char drive, STATUPDATEPROC callback);
		
		[DllImport("softdefrag.dll", EntryPoint = "sd_get_status1", CallingConvention = CallingConvention.StdCall)]
		public static extern int udefrag_get_progress(ref STATISTIC pstat, ref double percentage);
		
		[DllImport("softdefrag.dll", EntryPoint = "sd_get_status2", CallingConvention = CallingConvention.StdCall)]
		public static extern int udefrag_get_map(IntPtr buffer, int size);
		
		/// <summary>
		/// Returns IntPtr so the marshaler does not free the engine's text buffer.
		/// </summary>
		[DllImport("softdefrag.dll", EntryPoint = "sd_error2string", CallingConvention = CallingConvention.StdCall)]
		public static extern IntPtr udefrag_get_error(int err_code);
	}
}
