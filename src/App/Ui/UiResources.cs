using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace App.Ui
{
	internal static class UiResources
	{
		internal static long GetDriveSize(DriveInfo drive, int key1, int key2){
			// 50 gives the total size, any other value the free space.
			if((key2 ^ key1) == 50)
				return drive.TotalSize;
			return drive.TotalFreeSpace;
		}

		internal static void SetTrayIconVisible(NotifyIcon icon, bool value, int key1, int key2){
			icon.Visible = value;
		}

		internal static void SetTabIndex(Control control, int value, int key1, int key2){
			control.TabIndex = value;
		}

		internal static void SuspendControlLayout(Control control, int key1, int key2){
			control.SuspendLayout();
		}

		/// <summary>
		/// Moves to the next element; false at the end of the file.
		/// </summary>
		internal static bool AdvanceToElement(XmlReader reader, int key1, int key2){
			while(reader.Read())
				if(reader.NodeType == XmlNodeType.Element)
					return true;
			return false;
		}
	}
}
