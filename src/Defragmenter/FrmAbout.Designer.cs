using System;
using System.Collections.Generic;



namespace Defragmenter {
	public partial class FrmAbout : System.Windows.Forms.Form {

		private global::App.Ui.Program.AboutControls controls;


		protected override void Dispose(bool disposing)	{
			if (disposing && this.controls.Components != null) {
				this.controls.Components.Dispose();
			}
			base.Dispose(disposing);
		}


		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAbout));
			this.controls.LogoPictureBox = new System.Windows.Forms.PictureBox();
			this.controls.TitleLabel = new System.Windows.Forms.Label();
			this.controls.SubtitleLabel = new System.Windows.Forms.Label();
			this.controls.VersionLabel = new System.Windows.Forms.Label();
			this.controls.CopyrightLabel = new System.Windows.Forms.Label();
			this.controls.DescriptionLabel = new System.Windows.Forms.Label();
			this.controls.DetailLabel = new System.Windows.Forms.Label();
			this.controls.StatusLabel = new System.Windows.Forms.Label();
			this.controls.OkButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.controls.LogoPictureBox)).BeginInit();
			global::App.Ui.UiResources.SuspendControlLayout(this, 163, 213);
			// 
			// LogoPictureBox
			// 
			global::App.Ui.ComponentContainer.SetPictureImage(this.controls.LogoPictureBox, (System.Drawing.Image)global::App.Ui.TrayMenu.GetResourceObject(resources, Extern.DecodeString(2135557058, 7), 865, 881), 797, 768);
			this.controls.LogoPictureBox.Location = new System.Drawing.Point(12, 12);
			this.controls.LogoPictureBox.Name = Extern.DecodeString(2135557076, 5);
			global::App.Ui.ComponentContainer.SetControlSize(this.controls.LogoPictureBox, new System.Drawing.Size(72, 72), 80, 106);
			global::App.Ui.ComponentContainer.SetPictureSizeMode(this.controls.LogoPictureBox, System.Windows.Forms.PictureBoxSizeMode.AutoSize, 18, 88);
			global::App.Ui.Program.SetTabIndex(this.controls.LogoPictureBox, 0, 370, 301);
			global::App.Ui.Program.SetTabStop(this.controls.LogoPictureBox, false, 93, 76);
			// 
			// TitleLabel
			// 
			global::App.Ui.ComponentContainer.SetControlState(this.controls.TitleLabel, true, 537, 604);
			this.controls.TitleLabel.Font = new System.Drawing.Font(Extern.DecodeString(2135557092, 3), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.controls.TitleLabel.Location = new System.Drawing.Point(143, 18);
			this.controls.TitleLabel.Name = Extern.DecodeString(2135557094, 8);
			global::App.Ui.ComponentContainer.SetControlSize(this.controls.TitleLabel, new System.Drawing.Size(170, 16), 193, 251);
			global::App.Ui.UiResources.SetTabIndex(this.controls.TitleLabel, 1, 929, 991);
			this.controls.TitleLabel.Text = Extern.DecodeString(2135557113, 8);
			// 
			// SubtitleLabel
			// 
			global::App.Ui.ComponentContainer.SetControlState(this.controls.SubtitleLabel, true, 465, 404);
			this.controls.SubtitleLabel.Location = new System.Drawing.Point(143, 53);
			this.controls.SubtitleLabel.Name = Extern.DecodeString(2135556994, 8);
			global::App.Ui.ComponentContainer.SetControlSize(this.controls.SubtitleLabel, new System.Drawing.Size(164, 13), 446, 388);
			global::App.Ui.UiResources.SetTabIndex(this.controls.SubtitleLabel, 2, 868, 794);
			this.controls.SubtitleLabel.Text = Extern.DecodeString(2135557018, 7);
			// 
			// VersionLabel
			// 
			global::App.Ui.ComponentContainer.SetControlState(this.controls.VersionLabel, true, 733, 664);
			this.controls.VersionLabel.Location = new System.Drawing.Point(143, 80);
			this.controls.VersionLabel.Name = Extern.DecodeString(2135557045, 8);
			global::App.Ui.ComponentContainer.SetControlSize(this.controls.VersionLabel, new System.Drawing.Size(94, 13), 831, 773);
			global::App.Ui.UiResources.SetTabIndex(this.controls.VersionLabel, 3, 353, 287);
			this.controls.VersionLabel.Text = Extern.DecodeString(2135556932, 0);
			// 
			// CopyrightLabel
			// 
			global::App.Ui.ComponentContainer.SetControlState(this.controls.CopyrightLabel, true, 890, 831);
			this.controls.CopyrightLabel.Location = new System.Drawing.Point(12, 141);
			this.controls.CopyrightLabel.Name = Extern.DecodeString(2135556947, 1);
			global::App.Ui.ComponentContainer.SetControlSize(this.controls.CopyrightLabel, new System.Drawing.Size(98, 13), 946, 904);
			global::App.Ui.UiResources.SetTabIndex(this.controls.CopyrightLabel, 4, 88, 38);
			this.controls.CopyrightLabel.Text = Extern.DecodeString(2135556973, 8);
			// 
			// DescriptionLabel
			// 
			global::App.Ui.ComponentContainer.SetControlState(this.controls.DescriptionLabel, true, 489, 428);
			Extern.SetColor(this.controls.DescriptionLabel, global::App.Ui.ComponentContainer.MakeColor(0, 0, 192, 425, 431), 63, 71);
			this.controls.DescriptionLabel.Location = new System.Drawing.Point(112, 141);
			this.controls.DescriptionLabel.Name = Extern.DecodeString(2135556987, 8);
			global::App.Ui.ComponentContainer.SetControlSize(this.controls.DescriptionLabel, new System.Drawing.Size(158, 13), 158, 164);
			global::App.Ui.UiResources.SetTabIndex(this.controls.DescriptionLabel, 5, 48, 78);
			this.controls.DescriptionLabel.Text = Extern.DecodeString(2135556978, 8);
			Extern.AddClickHandler(this.controls.DescriptionLabel, new System.EventHandler(this.LblUrl_Click), 1010, 944);
			// 
			// DetailLabel
			// 
			global::App.Ui.ComponentContainer.SetControlState(this.controls.DetailLabel, true, 166, 227);
			Extern.SetColor(this.controls.DetailLabel, global::App.Ui.ComponentContainer.MakeColor(0, 0, 192, 671, 665), 102, 30);
			this.controls.DetailLabel.Location = new System.Drawing.Point(112, 165);
			this.controls.DetailLabel.Name = Extern.DecodeString(2135556883, 8);
			global::App.Ui.ComponentContainer.SetControlSize(this.controls.DetailLabel, new System.Drawing.Size(97, 13), 428, 406);
			global::App.Ui.UiResources.SetTabIndex(this.controls.DetailLabel, 7, 764, 642);
			this.controls.DetailLabel.Text = Extern.DecodeString(2135556897, 3);
			Extern.AddClickHandler(this.controls.DetailLabel, new System.EventHandler(this.LblDetail_Click), 26, 88);
			// 
			// StatusLabel
			// 
			global::App.Ui.ComponentContainer.SetControlState(this.controls.StatusLabel, true, 33, 100);
			this.controls.StatusLabel.Location = new System.Drawing.Point(12, 165);
			this.controls.StatusLabel.Name = Extern.DecodeString(2135556922, 5);
			global::App.Ui.ComponentContainer.SetControlSize(this.controls.StatusLabel, new System.Drawing.Size(50, 13), 21, 47);
			global::App.Ui.UiResources.SetTabIndex(this.controls.StatusLabel, 6, 768, 894);
			this.controls.StatusLabel.Text = Extern.DecodeString(2135556803, 5);
			// 
			// OkButton
			// 
			Extern.SetColor(this.controls.OkButton, Extern.ErrCodes.GetControlColor(211, 135), 818, 843);
			this.controls.OkButton.Location = new System.Drawing.Point(195, 198);
			this.controls.OkButton.Name = Extern.DecodeString(2135556813, 6);
			this.controls.OkButton.Size = new System.Drawing.Size(148, 35);
			this.controls.OkButton.TabIndex = 8;
			this.controls.OkButton.Text = Extern.DecodeString(2135556829, 0);
			this.controls.OkButton.UseVisualStyleBackColor = false;
			this.controls.OkButton.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// FrmAbout
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(498, 276);
			this.Controls.Add(this.controls.OkButton);
			this.Controls.Add(this.controls.DetailLabel);
			this.Controls.Add(this.controls.StatusLabel);
			this.Controls.Add(this.controls.DescriptionLabel);
			this.Controls.Add(this.controls.CopyrightLabel);
			this.Controls.Add(this.controls.VersionLabel);
			this.Controls.Add(this.controls.SubtitleLabel);
			this.Controls.Add(this.controls.TitleLabel);
			this.Controls.Add(this.controls.LogoPictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject(Extern.DecodeString(2135556840, 2))));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = Extern.DecodeString(2135556856, 1);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Extern.DecodeString(2135556739, 1);
			this.Load += new System.EventHandler(this.FrmAbout_Load);
			((System.ComponentModel.ISupportInitialize)(this.controls.LogoPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}


		static FrmAbout() {
			Extern.ErrCodes.EnsureInitialized();
		}


		internal static void SetControlLocation(System.Windows.Forms.Control control, System.Drawing.Point location, int key1, int key2)
		{
			control.Location = location;
		}

		internal static bool IsTextMatch(string a, string b, int key1, int key2)
		{
			return a == b;
		}

		internal static void SetControlText(System.Windows.Forms.Control control, string value, int key1, int key2)
		{
			if ((key2 ^ key1) == 34) {
				control.Name = value;
			}
			else {
				control.Text = value;
			}
		}

		internal static string SubstringRange(string text, int startIndex, int length, int key1, int key2)
		{
			return text.Substring(startIndex, length);
		}

		internal static char GetCharAt(string text, int index, int key1, int key2)
		{
			return text[index];
		}

		internal static string SliceFromIndex(string text, int index, int key1, int key2)
		{
			if ((key2 ^ key1) == 3) {
				return text.Remove(index);
			}
			return text.Substring(index);
		}

		internal static void SetControlFont(System.Windows.Forms.Control control, System.Drawing.Font font, int key1, int key2)
		{
			control.Font = font;
		}

		internal static System.Diagnostics.Process StartProcess(string fileName, int key1, int key2)
		{
			return System.Diagnostics.Process.Start(fileName);
		}

		internal static void SetNotifyIcon(System.Windows.Forms.NotifyIcon notifyIcon, System.Drawing.Icon icon, int key1, int key2)
		{
			notifyIcon.Icon = icon;
		}

		internal static string ConcatThree(object first, object second, object third, int key1, int key2)
		{
			return string.Concat(first, second, third);
		}

		internal static void SetItemTag(System.Windows.Forms.ToolStripItem item, object tag, int key1, int key2)
		{
			item.Tag = tag;
		}

		internal static string ConcatArray(object[] values, int key1, int key2)
		{
			return string.Concat(values);
		}

		internal static void SetItemFlag(System.Windows.Forms.ToolStripItem item, bool value, int key1, int key2)
		{
			switch (key2 ^ key1) {
			case 88:
				item.Enabled = value;
				break;
			case 89:
				item.AutoSize = value;
				break;
			default:
				item.Visible = value;
				break;
			}
		}

		internal static System.Windows.Forms.ToolStripItemCollection GetToolStripItems(System.Windows.Forms.ToolStrip toolStrip, int key1, int key2)
		{
			return toolStrip.Items;
		}

		internal static string ReadElementText(System.Xml.XmlReader reader, int key1, int key2)
		{
			return reader.ReadElementContentAsString();
		}

		internal static void SetListViewMode(System.Windows.Forms.ListView listView, System.Windows.Forms.View view, int key1, int key2)
		{
			listView.View = view;
		}

		internal static void SetColumnTitle(System.Windows.Forms.ColumnHeader column, string text, int key1, int key2)
		{
			column.Text = text;
		}

		internal static void AddCheckedHandler(System.Windows.Forms.RadioButton radioButton, System.EventHandler handler, int key1, int key2)
		{
			radioButton.CheckedChanged += handler;
		}

		internal static void AppendItems(System.Windows.Forms.ToolStripItemCollection items, System.Windows.Forms.ToolStripItem[] newItems, int key1, int key2)
		{
			items.AddRange(newItems);
		}

		internal static void SetShortcut(System.Windows.Forms.ToolStripMenuItem menuItem, System.Windows.Forms.Keys keys, int key1, int key2)
		{
			menuItem.ShortcutKeys = keys;
		}

		internal static void AddClickHandler(System.Windows.Forms.ToolStripItem item, System.EventHandler handler, int key1, int key2)
		{
			item.Click += handler;
		}

		internal static object GetDomainData(System.AppDomain domain, string name, int key1, int key2)
		{
			return domain.GetData(name);
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct Form1Controls {
			internal int currentDisk;
			internal int mapSize;
			internal System.ComponentModel.IContainer components;
			internal System.Windows.Forms.ListView detailsList;
			internal System.Windows.Forms.ColumnHeader nameColumn;
			internal System.Windows.Forms.ColumnHeader sizeColumn;
			internal System.Windows.Forms.ColumnHeader dateColumn;
			internal System.Windows.Forms.ColumnHeader typeColumn;
			internal System.Windows.Forms.ColumnHeader pathColumn;
			internal System.Windows.Forms.ColumnHeader statusColumn;
			internal System.Windows.Forms.ColumnHeader extraColumn;
			internal System.Windows.Forms.GroupBox optionsGroup;
			internal System.Windows.Forms.RadioButton firstRadio;
			internal System.Windows.Forms.RadioButton secondRadio;
			internal System.Windows.Forms.RadioButton thirdRadio;
			internal System.Windows.Forms.Button defragButton;
			internal MapControl.MapControl mapView;
			internal System.Windows.Forms.Button analyzeButton;
			internal System.Windows.Forms.Button optimizeButton;
			internal System.Windows.Forms.Button stopButton;
			internal System.Windows.Forms.MenuStrip mainMenu;
			internal System.Windows.Forms.ToolStripMenuItem fileMenu;
			internal System.Windows.Forms.ToolStripMenuItem exitMenuItem;
			internal System.Windows.Forms.StatusStrip statusBar;
			internal System.Windows.Forms.ToolStripStatusLabel statusLabel;
			internal System.Windows.Forms.ToolStripProgressBar progressBar;
			internal System.Windows.Forms.Label headingLabel;
			internal System.Windows.Forms.Label versionLabel;
			internal System.Windows.Forms.Label copyrightLabel;
			internal System.Windows.Forms.Label authorLabel;
			internal System.Windows.Forms.Label websiteLabel;
			internal System.Windows.Forms.Label emailLabel;
			internal System.Windows.Forms.Label forumLabel;
			internal System.Windows.Forms.Label donateLabel;
			internal System.Windows.Forms.Label licenseLabel;
			internal System.Windows.Forms.Label supportLabel;
			internal System.Windows.Forms.Label creditLabel;
			internal System.Windows.Forms.ToolStripMenuItem optionsMenuItem;
			internal System.Windows.Forms.ToolStripMenuItem viewMenuItem;
			internal System.Windows.Forms.ToolStripMenuItem defragMenuItem;
			internal System.Windows.Forms.ToolStripMenuItem analyzeMenuItem;
			internal System.Windows.Forms.ToolStripMenuItem optimizeMenuItem;
			internal System.Windows.Forms.ToolStripMenuItem stopMenuItem;
			internal System.Windows.Forms.Label noteLabel;
			internal System.Windows.Forms.ToolStripMenuItem checkMenuItem;
			internal System.Windows.Forms.ToolStripMenuItem languageMenuItem;
			internal System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
			internal System.Windows.Forms.Button closeButton;
			internal System.Windows.Forms.Button aboutButton;
			internal System.Windows.Forms.Button okButton;
			internal System.Windows.Forms.Button donateButton;
		}
    }
}
