/*
 * Puts a tray icon on screen with a context menu holding a status label, a percent label, a
 * progress bar, a separator and an action button, then drives a defragmentation run through
 * DefragEngine. The constructor builds the menu first and then the icon. SetTargetPath decides
 * whether StartDefrag queues one job for a single path's drive or one job per drive read from a
 * settings XML file, so it must run before StartDefrag to have any effect. Engine callbacks update
 * the menu from the shared state field, and the finish callback hides everything, unloads the
 * native library and ends the application. The static methods at the end are thin wrappers over
 * framework calls, and their key arguments are ignored except where the XOR of the pair picks a
 * branch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

namespace App.Ui
{
	/// <summary>
	/// SoftDefrag's system tray icon
	/// </summary>
	internal sealed class TrayMenu
	{
		/// <summary>
		/// Holds every menu object and progress counter; the constructor and InitializeMenu fill
		/// it, and the engine callbacks read and update it.
		/// </summary>
		private Defragmenter.Extern.ErrCodes.TrayState state;

		/// <summary>
		/// Runs ErrCodes.EnsureInitialized once, before the first instance is built or any static
		/// member here is used.
		/// </summary>
		static TrayMenu(){
			Defragmenter.Extern.ErrCodes.EnsureInitialized();
		}

		/// <summary>
		/// InitializeMenu must run before SetContextMenu, which attaches state.TrayMenu to the icon
		/// and would otherwise get null.
		/// </summary>
		public TrayMenu(){
			state.Components = new ComponentContainer();
			this.InitializeMenu();
			state.TrayIcon = new NotifyIcon(state.Components);
			Defragmenter.Extern.SetContextMenu(state.TrayIcon, state.TrayMenu, 291, 334);
			Defragmenter.FrmAbout.SetNotifyIcon(state.TrayIcon, new Icon(Defragmenter.Extern.DecodeString(2135556288, 2)), 87, 102);
			UiResources.SetTrayIconVisible(state.TrayIcon, true, 7, 79);
			// HasPath starts false, so StartDefrag reads the drive list unless SetTargetPath later
			// accepts a path.
			state.HasPath = false;
			state.Caption = Defragmenter.Extern.DecodeString(2135556653, 2);
			state.StatusText = Defragmenter.Extern.DecodeString(2135556653, 2);
			state.ItemCount = 0;
		}
		
		/// <summary>
		/// Passing state.Components to the ContextMenuStrip constructor adds the menu to the same
		/// container as the icon.
		/// </summary>
		private void InitializeMenu(){
			state.TrayMenu = new ContextMenuStrip(state.Components);
			state.StatusLabel = new ToolStripLabel(Defragmenter.Extern.DecodeString(2135556312, 5));
			state.PercentLabel = new ToolStripLabel(Defragmenter.Extern.DecodeString(2135556324, 5));
			state.ProgressBar = new ToolStripProgressBar();
			state.Separator = new ToolStripSeparator();
			state.ActionButton = new ToolStripButton();
			Defragmenter.Extern.SetDimension(state.ActionButton, 30, 395, 466);
			Defragmenter.FrmAbout.SetItemTag(state.ActionButton, Defragmenter.Extern.DecodeString(2135556343, 0), 286, 329);
			Defragmenter.Extern.SetDimension(state.ActionButton, 10, 15, 85);
			state.ActionButton.Text = Defragmenter.Extern.DecodeString(2135556346, 4);
			Defragmenter.FrmAbout.SetItemFlag(state.ActionButton, true, 149, 194);

			// The first three items go in through ErrCodes.AddItem and the last two directly, and
			// the menu shows them in call order.
			Defragmenter.Extern.ErrCodes.AddItem(Defragmenter.FrmAbout.GetToolStripItems(state.TrayMenu, 936, 934), state.StatusLabel, 126, 39);
			Defragmenter.Extern.ErrCodes.AddItem(Defragmenter.FrmAbout.GetToolStripItems(state.TrayMenu, 779, 773), state.PercentLabel, 841, 784);
			Defragmenter.Extern.ErrCodes.AddItem(Defragmenter.FrmAbout.GetToolStripItems(state.TrayMenu, 393, 391), state.ProgressBar, 483, 442);
			state.TrayMenu.Items.Add(state.Separator);
			state.TrayMenu.Items.Add(state.ActionButton);
			//Событие выбора пункта меню
			state.TrayMenu.ItemClicked += 
				new ToolStripItemClickedEventHandler(this.OnItemClicked);
		}
		/// <summary>
		/// Перехват события выбора пункта меню системного значка
		/// </summary>
		private void OnItemClicked(object Sender, ToolStripItemClickedEventArgs e){
			// Only the item whose tag equals this string ends the program; clicks on the labels or
			// the progress bar do nothing.
			if((string)ComponentContainer.GetTag(Defragmenter.Extern.GetClickedItem(e, 660, 756), 235, 128) == Defragmenter.Extern.DecodeString(2135556338, 5)) this.Exit();
		}
		/// <summary>
		/// Скрытие значка и выход из программы
		/// </summary>
		public void Exit(){
			// Hides the menu and icon before dropping the references, then unloads the native
			// library, and only after that asks the application to exit.
			Program.SetVisible(state.TrayMenu, false, 156, 210);
			UiResources.SetTrayIconVisible(state.TrayIcon, false, 963, 907);
			state.TrayMenu = null;
			state.TrayIcon = null;
			// Функции udefrag выхода
			Defragmenter.Extern.udefrag_unload();
			// Системный выход
			System.Windows.Forms.Application.Exit();
		}
		/// <summary>
		/// Установка пути для обработки
		/// </summary>
		/// <param name="path">Параметры из командной строки</param>
		public void SetTargetPath(string path){
			string target = path;
			// The path is checked twice as given and, failing both, once more as the value
			// SliceFromIndex returns for index Length - 1.
			bool exists = ComponentContainer.PathExists(target, 643, 675);
			bool found = false;
			if(!exists){
				found = ComponentContainer.PathExists(target, 583, 614);
				if(!found){
					target = Defragmenter.FrmAbout.SliceFromIndex(target, target.Length - 1, 570, 569);
					found = ComponentContainer.PathExists(target, 917, 948);
				}
			}
			// If no form of the path exists, HasPath stays false and StartDefrag falls back to
			// the saved drive list.
			if(exists || found){
				state.HasPath = true;
				// Caption keeps the path exactly as passed in, even when only the sliced form was
				// accepted.
				state.Caption = path;
			}
		}
		/// <summary>
		/// Запуск дефрагментации
		/// </summary>
		public void StartDefrag(){
			// The environment variable is set for this process before the engine is initialized.
			if(state.HasPath)
				Environment.SetEnvironmentVariable(Defragmenter.Extern.DecodeString(2135556235, 3), state.Caption);
			DefragEngine.SkipMap = true;
			DefragEngine.Initialize(0);
			DefragEngine.Progressed += new EventCallback(this.OnProgress);
			DefragEngine.Finished += new NoArgCallback(this.OnFinished);
			DefragEngine.DiskDone += new DiskDoneCallback(this.OnDiskDone);
			if(state.HasPath){
				// Only the first character of Caption becomes the drive, so "D:\data" queues drive
				// 'D' at index 0, matching the single Disks slot made next.
				DefragEngine.Enqueue(new DriveJob(OperationKind.Defragment, Defragmenter.FrmAbout.GetCharAt(state.Caption, 0, 659, 668), 0));
				DefragEngine.Disks = new DiskInfo[ 1 ];
				DefragEngine.Disks[ 0 ].ClusterMap = null;
				DefragEngine.Disks[ 0 ].Status = Defragmenter.Extern.DecodeString(2135556652, 3);
				DefragEngine.Start();
				return;
			}
			// Определение списка дисков
			this.LoadDriveList(Defragmenter.Extern.DecodeString(2135556251, 2));
			// Sizes Disks to the drive count so every index passed to Enqueue has a slot; for the
			// list "CD" this gives jobs ('C',0) and ('D',1) with two slots.
			DefragEngine.Disks = new DiskInfo[ state.Drives.Length ];
			int index = 0;
			foreach(char drive in state.Drives){
				// Последовательная установка каждого диска в очередь дефрагментации
				DefragEngine.Enqueue(new DriveJob(OperationKind.Defragment, drive, index));
				DefragEngine.Disks[index].ClusterMap = null;
				DefragEngine.Disks[index].Status = Defragmenter.Extern.DecodeString(2135556652, 3);
				index++;
			}
			DefragEngine.Start();
		}
		/// <summary>
		/// Чтение списка дисков из файла настроек
		/// </summary>
		private void LoadDriveList(string fileName){
			// A null XmlResolver stops the reader from resolving external resources, and the
			// finally block closes the file even if reading throws.
			XmlTextReader reader = new XmlTextReader(fileName);
			try{
				reader.XmlResolver = null;
				// Drives is assigned only when the first AdvanceToElement returns true; otherwise
				// it keeps its earlier value.
				if(UiResources.AdvanceToElement(reader, 28, 110)){
					UiResources.AdvanceToElement(reader, 116, 7);
					string drives = Defragmenter.FrmAbout.ReadElementText(reader, 801, 869);
					state.Drives = drives.ToCharArray();
				}
			}finally{
				reader.Close();
			}
		}
		/// <summary>
		/// Диск обработан: переход к следующему
		/// </summary>
		private void OnDiskDone(int disk){
			// Counts finished disks and ignores the disk argument; with drives "CD" the first call
			// makes ItemCount 1 and StatusText "D", and the second makes it 2 and leaves
			// StatusText unchanged.
			state.ItemCount = state.ItemCount + 1;
			if(state.Drives != null && state.ItemCount < state.Drives.Length)
				state.StatusText = state.Drives[state.ItemCount].ToString();
		}

		private void OnFinished(){
			this.Exit();
		}
		/// <summary>
		/// Выдача состояния и процента выполнения процесса
		/// </summary>
		private void OnProgress(){
			// With a path the label shows it; otherwise it shows a prefix string joined with the
			// drive letter held in StatusText.
			if(state.HasPath)
				state.StatusLabel.Text = state.Caption;
			else
				state.StatusLabel.Text = Defragmenter.Extern.ErrCodes.JoinStrings(Defragmenter.Extern.DecodeString(2135556266, 3), state.StatusText, 467, 413);
			// The percent label shows the slot of the disk being processed.
			state.PercentLabel.Text = DefragEngine.Disks[DefragEngine.CurrentDisk].Status;
			// The cast truncates Progress, and the bar's Value setter rejects numbers outside its
			// Minimum and Maximum, which are 0 and 100 by default.
			state.ProgressBar.Value = (int)DefragEngine.Progress;
		}

		/// <summary>
		/// Both key arguments are unused here and in the other wrappers that do not branch on them.
		/// </summary>
		internal static DirectoryInfo GetParentDirectory(string path, int key1, int key2){
			return Directory.GetParent(path);
		}

		internal static object GetResourceObject(ResourceManager manager, string name, int key1, int key2){
			return manager.GetObject(name);
		}

		internal static string ToLowerText(string text, int key1, int key2){
			return text.ToLower();
		}

		internal static int GetMapDimension(MapControl.MapControl map, int key1, int key2){
			// The two keys are XORed to pick the value: key1 1 and key2 104 give 105 and the map
			// size, 106 gives ClusterColumns, anything else ClusterRows.
			switch(key2 ^ key1){
				case 105:
					return map.GetMapSize();
				case 106:
					return map.ClusterColumns;
				default:
					return map.ClusterRows;
			}
		}

		internal static void SetItemText(ToolStripItem item, string text, int key1, int key2){
			// For key1 16 and key2 69 the XOR is 85, so the text becomes the item's Name; any
			// other pair sets the visible Text.
			if((key2 ^ key1) == 85)
				item.Name = text;
			else
				item.Text = text;
		}

		internal static string[] GetDriveNames(int key1, int key2){
			return Environment.GetLogicalDrives();
		}

		internal static void SetEnvironmentValue(string name, string value, int key1, int key2){
			Environment.SetEnvironmentVariable(name, value);
		}

		internal static ListView.CheckedIndexCollection GetCheckedIndices(ListView list, int key1, int key2){
			return list.CheckedIndices;
		}

		internal static string GetItemText(ListViewItem item, int key1, int key2){
			return item.Text;
		}

		internal static int GetItemIndex(ListViewItem item, int key1, int key2){
			return item.Index;
		}

		internal static Control.ControlCollection GetControls(Control control, int key1, int key2){
			return control.Controls;
		}

		internal static void SetVisualStyleBackColor(ButtonBase button, bool value, int key1, int key2){
			button.UseVisualStyleBackColor = value;
		}

		internal static string Concatenate(string first, string second, int key1, int key2){
			return first + second;
		}

		internal static object InvokeMethod(MethodBase method, object target, object[] args, int key1, int key2){
			// A null target works only for static methods, and any exception thrown inside the
			// invoked method comes back wrapped in a TargetInvocationException.
			return method.Invoke(target, args);
		}

		internal static void WriteBytes(Stream stream, byte[] buffer, int offset, int count, int key1, int key2){
			stream.Write(buffer, offset, count);
		}

		internal static string[] GetResourceNames(Assembly assembly, int key1, int key2){
			return assembly.GetManifestResourceNames();
		}
	}
}
