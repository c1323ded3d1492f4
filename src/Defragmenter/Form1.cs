/*
 * Main window of a disk defragmenter front end. It lists the logical drives with volume details,
 * queues one job per checked drive in the static DefragEngine, and paints a cluster map from the
 * engine's per-disk state. The constructor sizes the map, initializes the engine with that size
 * and subscribes to its events before building the drive list, which also creates
 * DefragEngine.Disks with one entry per list row. Engine events trigger immediate repaints, and
 * OnPaint copies the engine state into the list, map and status bar. SetBusy(true) runs when a job
 * starts and SetBusy(false) runs from OnFinished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using App.Ui;

namespace Defragmenter
{
    public class Form1 : Form
    {
        /// <summary>
        /// Holds every control plus the shared map state. mapSize is the number of map cells.
        /// currentDisk is the list row the map follows, or -1 when the map follows the selection.
        /// </summary>
        private FrmAbout.Form1Controls controls;

        public Form1()
        {
            // Must run first, because each later step reads controls that it creates, such as
            // mapView and detailsList.
            InitializeComponent();

            // init cluster map
            controls.mapSize = TrayMenu.GetMapDimension(controls.mapView, 474, 435);
            // mapSize is the map's cell count. UpdateDiskList sizes every ClusterMap with it,
            // so it must be set before the disk list is built.
            DefragEngine.Initialize(controls.mapSize);

            // engine notifications
            DefragEngine.Progressed += new EventCallback(OnProgress);
            // Finished re-enables the controls. DiskDone points the map at the disk being
            // processed.
            DefragEngine.Finished += new NoArgCallback(OnFinished);
            DefragEngine.DiskDone += new DiskDoneCallback(OnDiskDone);

            // Also allocates DefragEngine.Disks, which OnPaint indexes by list row, so it must run
            // before the first paint.
            UpdateDiskList();

            // While this stays 0, OnPaint shows row 0 whatever is selected, until OnFinished or
            // OnStop sets it to -1.
            controls.currentDisk = 0;
        }

        /// <summary>
        /// The index is a list row, because EnqueueCheckedDisks queues each job with item.Index.
        /// </summary>
        private void OnDiskDone(int index)
        {
            // set current disk
            controls.currentDisk = index;
        }

        /// <summary>
        /// Setting -1 makes the map fall back to the selected row.
        /// </summary>
        private void OnFinished()
        {
            // zero values
            controls.currentDisk = -1;

            // allow to perform actions
            SetBusy(false);

            // Invalidate(true) also invalidates child controls, and Update paints them now instead
            // of waiting for the message queue.
            Invalidate(true);
            Update();
        }

        private void OnProgress()
        {
            Invalidate(true);
            Update();
        }

        /// <summary>
        /// Rebuilds the rows from Environment.GetLogicalDrives and then recreates
        /// DefragEngine.Disks to match, which discards every disk's earlier map and status.
        /// </summary>
        private void UpdateDiskList()
        {
            // Cleared first so that row indices line up with the Disks array that is rebuilt
            // below.
            controls.detailsList.Items.Clear();

            foreach (string name in Environment.GetLogicalDrives())
            {
                DriveInfo drive = new DriveInfo(name);

                // filter out devices
                if (drive.DriveType == DriveType.CDRom) continue;
                if (drive.DriveType == DriveType.Ram) continue;

                // With thirdRadio checked, only Fixed drives stay in the list.
                if (controls.thirdRadio.Checked && drive.DriveType != DriveType.Fixed) continue;
                // Unless firstRadio is checked, drives that are not ready are skipped. secondRadio
                // starts checked, so by default the list holds ready drives other than CD and RAM
                // drives.
                if (!controls.firstRadio.Checked && !drive.IsReady) continue;

                // EnqueueCheckedDisks takes the drive letter from the first character of this
                // text, so the text must start with it.
                ListViewItem item = new ListViewItem(FrmAbout.SliceFromIndex(Extern.GetDriveProperty(drive, 519, 537), 2, 617, 618));

                // get volume info
                if (drive.IsReady)
                {
                    // Each branch adds exactly six subitems, filling columns 1 to 6 of the seven.
                    // OnPaint writes the status into SubItems[6].
                    item.SubItems.Add(Extern.GetDriveProperty(drive, 726, 713));
                    item.SubItems.Add(drive.DriveType.ToString());
                    item.SubItems.Add(DefragEngine.FormatSize((ulong)UiResources.GetDriveSize(drive, 1012, 966)));
                    item.SubItems.Add(DefragEngine.FormatSize((ulong)UiResources.GetDriveSize(drive, 945, 898)));

                    // free on disk%
                    int freePercent = (int)((float)UiResources.GetDriveSize(drive, 593, 610) / (float)UiResources.GetDriveSize(drive, 169, 155) * 100f);
                    // The int cast truncates, so a ratio of 0.379 gives 37.9 and then 37.
                    item.SubItems.Add(freePercent.ToString() + Extern.DecodeString(2135556437, 6));

                    // Placeholder for the status column, which OnPaint overwrites on each paint.
                    item.SubItems.Add(Extern.DecodeString(2135556655, 0));
                }
                else
                {
                    // A drive that is not ready still gets all six subitems, so the SubItems[6]
                    // write in OnPaint stays in range.
                    item.SubItems.Add(Extern.DecodeString(2135556286, 6));
                    item.SubItems.Add(drive.DriveType.ToString());
                    item.SubItems.Add(Extern.DecodeString(2135556286, 6));
                    item.SubItems.Add(Extern.DecodeString(2135556286, 6));
                    item.SubItems.Add(Extern.DecodeString(2135556286, 6));
                    item.SubItems.Add(Extern.DecodeString(2135556285, 5));
                }

                // insert into list
                controls.detailsList.Items.Add(item);
            }

            // select first item
            controls.detailsList.Items[0].Selected = true;
            // Needs at least one row to have passed the filters. Checking row 0 lets a job start
            // without the user picking a drive.
            controls.detailsList.Items[0].Checked = true;

            // prepare array
            DefragEngine.Disks = new DiskInfo[controls.detailsList.Items.Count];

            // create disks
            for (int i = 0; i < DefragEngine.Disks.Length; i++)
            {
                // matrix
                DefragEngine.Disks[i].ClusterMap = new int[controls.mapSize];

                // clear
                for (int j = 0; j < controls.mapSize; j++)
                    DefragEngine.Disks[i].ClusterMap[j] = -1;

                // initial status
                DefragEngine.Disks[i].Status = Extern.DecodeString(2135556653, 2);
            }
        }

        /// <summary>
        /// Wired to CheckedChanged on all three radios. Both the radio that loses the check and the
        /// one that gains it raise the event, so one click rebuilds the list twice.
        /// </summary>
        private void OnUpdateMap(object sender, EventArgs e)
        {
            UpdateDiskList();
        }

        /// <summary>
        /// The buttons and menu items that start a job are off while busy. stopButton and
        /// stopMenuItem run OnStop and are on only while busy.
        /// </summary>
        private void SetBusy(bool busy)
        {
            controls.defragButton.Enabled = !busy;
            controls.analyzeButton.Enabled = !busy;
            controls.optimizeButton.Enabled = !busy;
            controls.stopButton.Enabled = busy;

            controls.defragMenuItem.Enabled = !busy;
            controls.analyzeMenuItem.Enabled = !busy;
            controls.optimizeMenuItem.Enabled = !busy;
            controls.stopMenuItem.Enabled = busy;
            // The about controls and the drive list are also disabled, so rows and checks cannot
            // change while jobs run.
            controls.aboutMenuItem.Enabled = !busy;

            controls.aboutButton.Enabled = !busy;
            controls.detailsList.Enabled = !busy;
        }

        /// <summary>
        /// Returns false without queueing anything when no row is checked. Otherwise it queues one
        /// DriveJob per checked row, in list order.
        /// </summary>
        private bool EnqueueCheckedDisks(OperationKind kind)
        {
            // check the selection
            if (controls.detailsList.CheckedIndices.Count == 0)
                return false;

            foreach (ListViewItem item in controls.detailsList.Items)
            {
                if (!item.Checked) continue;

                // queue the disk
                DefragEngine.Enqueue(new DriveJob(kind, item.Text.ToCharArray()[0], item.Index));
            }

            return true;
        }

        // -- run defrag | run analysis | run optimize | stop current --------------
        private void OnRunDefrag(object sender, EventArgs e)
        {
            // On false it returns before SetBusy, so the controls stay enabled and the engine does
            // not start.
            if (!EnqueueCheckedDisks(OperationKind.Defragment)) return;

            // disable buttons
            SetBusy(true);

            // set current command
            DefragEngine.IdleText = Extern.DecodeString(2135556174, 8);

            // run command
            DefragEngine.Start();
        }

        private void OnRunAnalysis(object sender, EventArgs e)
        {
            // Same sequence as OnRunDefrag, only with OperationKind.Analyze and its own idle text.
            if (!EnqueueCheckedDisks(OperationKind.Analyze)) return;

            // disable buttons
            SetBusy(true);

            // set current command
            DefragEngine.IdleText = Extern.DecodeString(2135556172, 7);

            // run command
            DefragEngine.Start();
        }

        private void OnRunOptimize(object sender, EventArgs e)
        {
            // Same sequence as OnRunDefrag, only with OperationKind.Optimize and its own idle
            // text.
            if (!EnqueueCheckedDisks(OperationKind.Optimize)) return;

            // disable buttons
            SetBusy(true);

            // set current command
            DefragEngine.IdleText = Extern.DecodeString(2135556188, 4);

            // run command
            DefragEngine.Start();
        }

        /// <summary>
        /// Busy state is not changed here. SetBusy(false) runs only from OnFinished.
        /// </summary>
        private void OnStop(object sender, EventArgs e)
        {
            DefragEngine.Stop();
            // Reads the engine's own CurrentDisk, not controls.currentDisk, so the status text
            // comes from the disk the engine was working on.
            DefragEngine.IdleText = Extern.DecodeString(2135556205, 1) + DefragEngine.Disks[DefragEngine.CurrentDisk].Status;

            DefragEngine.Status = Extern.DecodeString(2135556647, 1);
            controls.progressBar.Value = 0;

            // Returns the map to the selected row on the next paint.
            controls.currentDisk = -1;
        }
        // -- run defrag | run analysis | run optimize | stop current --------------

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            // stopButton is enabled only while busy, so it marks a running job that is stopped
            // before udefrag_unload.
            if (controls.stopButton.Enabled)
                Extern.udefrag_stop();

            Extern.udefrag_unload();
        }

        /// <summary>
        /// While currentDisk holds a disk index, the map follows that disk. At -1 it shows the
        /// selected row, or row 0 when none is selected.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // fill disk data
            foreach (ListViewItem item in controls.detailsList.Items)
                item.SubItems[6].Text = DefragEngine.Disks[item.Index].Status;

            // get index
            int index = (controls.currentDisk == -1)
                ? (controls.detailsList.SelectedIndices.Count > 0 ? controls.detailsList.SelectedIndices[0] : 0)
                : controls.currentDisk;

            // Cells are read row by row: cell (x, y) sits at y × stride + x, so with a stride of
            // 10, cell (3, 2) is element 23. Rows times columns must not exceed mapSize, the
            // ClusterMap length.
            int[] map = DefragEngine.Disks[index].ClusterMap;

            // add current disk to map
            for (int y = 0; y < TrayMenu.GetMapDimension(controls.mapView, 453, 430); y++)
                for (int x = 0; x < TrayMenu.GetMapDimension(controls.mapView, 662, 764); x++)
                    Extern.ErrCodes.SetCluster(controls.mapView, x, y, map[y * TrayMenu.GetMapDimension(controls.mapView, 670, 756) + x], 538, 639);

            controls.statusLabel.Text = DefragEngine.Status;
            // Value must lie between the bar's Minimum and Maximum, 0 to 100 unless changed, and
            // the int cast drops any fraction.
            controls.progressBar.Value = (int)DefragEngine.Progress;

            // apply additional data
            controls.mapView.Files = DefragEngine.Disks[index].FileCount;
            // These counters come from the same Disks entry as the map, so the counts and the map
            // describe one disk.
            controls.mapView.Compressed = DefragEngine.Disks[index].CompressedCount;
            controls.mapView.Fragmented = DefragEngine.Disks[index].FragmentedCount;
            controls.mapView.Dirs = DefragEngine.Disks[index].DirectoryCount;
            controls.mapView.MFT = DefragEngine.Disks[index].MftSize;

            // Called after all state is copied, so handlers of the Paint event see current values.
            base.OnPaint(e);
        }

        /// <summary>
        /// Repainting redraws the map for the new selection only while currentDisk is -1.
        /// </summary>
        private void OnDiskSelected(object sender, EventArgs e)
        {
            Invalidate(true);
            Update();
        }

        private void OnExit(object sender, EventArgs e)
        {
            // stopButton is on only while busy: a running job is stopped before the unload.
            if (controls.stopButton.Enabled)
                Extern.udefrag_stop();

            // Runs after any stop, whether or not a job was active.
            Extern.udefrag_unload();
            Close();
        }

        /// <summary>
        /// The menu handlers forward to the button handlers, so both paths share the same checks
        /// and busy handling.
        /// </summary>
        private void OnDefragMenu(object sender, EventArgs e)
        {
            OnRunDefrag(sender, e);
        }

        private void OnAnalysisMenu(object sender, EventArgs e)
        {
            OnRunAnalysis(sender, e);
        }

        private void OnOptimizeMenu(object sender, EventArgs e)
        {
            OnRunOptimize(sender, e);
        }

        private void OnStopMenu(object sender, EventArgs e)
        {
            OnStop(sender, e);
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The target comes from Extern.DecodeString and is passed as it is to Process.Start.
        /// </summary>
        private void OnLanguageMenu(object sender, EventArgs e)
        {
            Process.Start(Extern.DecodeString(2135556684, 6));
        }

        private void OnCheckMenu(object sender, EventArgs e)
        {
            Process.Start(Extern.DecodeString(2135556216, 8));
        }

        private void OnAboutMenu(object sender, EventArgs e)
        {
            // A new dialog is created on each click. ShowDialog is modal with this form as owner,
            // and it returns only when the dialog closes.
            FrmAbout about = new FrmAbout();
            about.ShowDialog(this);
        }

        private void OnNoteClick(object sender, EventArgs e)
        {
            // Like OnLanguageMenu, it launches whatever Extern.DecodeString returns.
            Process.Start(Extern.DecodeString(2135556136, 7));
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            // Same stop-and-unload path as the Exit menu item.
            OnExit(sender, e);
        }

        private void OnAboutClick(object sender, EventArgs e)
        {
            FrmAbout about = new FrmAbout();
            about.ShowDialog(this);
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // The okButton launches an external target through Process.Start instead of closing
            // anything.
            Process.Start(Extern.DecodeString(2135556681, 3));
        }

        private void OnDonateClick(object sender, EventArgs e)
        {
            Process.Start(Extern.DecodeString(2135556214, 6));
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true, meaning the call came from
            // Dispose() and not from a finalizer.
            if (disposing && (controls.components != null))
                controls.components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            MapControl.MapColors mapColors = new MapControl.MapColors();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.controls.detailsList = new System.Windows.Forms.ListView();
            this.controls.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.controls.statusColumn = new System.Windows.Forms.ColumnHeader();
            this.controls.extraColumn = new System.Windows.Forms.ColumnHeader();
            this.controls.dateColumn = new System.Windows.Forms.ColumnHeader();
            this.controls.typeColumn = new System.Windows.Forms.ColumnHeader();
            this.controls.pathColumn = new System.Windows.Forms.ColumnHeader();
            this.controls.sizeColumn = new System.Windows.Forms.ColumnHeader();
            this.controls.optionsGroup = new System.Windows.Forms.GroupBox();
            this.controls.firstRadio = new System.Windows.Forms.RadioButton();
            this.controls.secondRadio = new System.Windows.Forms.RadioButton();
            this.controls.thirdRadio = new System.Windows.Forms.RadioButton();
            this.controls.defragButton = new System.Windows.Forms.Button();
            this.controls.analyzeButton = new System.Windows.Forms.Button();
            this.controls.optimizeButton = new System.Windows.Forms.Button();
            this.controls.stopButton = new System.Windows.Forms.Button();
            this.controls.mainMenu = new System.Windows.Forms.MenuStrip();
            this.controls.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.controls.defragMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controls.analyzeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controls.optimizeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controls.stopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controls.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controls.optionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controls.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controls.checkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controls.languageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controls.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controls.statusBar = new System.Windows.Forms.StatusStrip();
            this.controls.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.controls.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.controls.headingLabel = new System.Windows.Forms.Label();
            this.controls.versionLabel = new System.Windows.Forms.Label();
            this.controls.copyrightLabel = new System.Windows.Forms.Label();
            this.controls.authorLabel = new System.Windows.Forms.Label();
            this.controls.websiteLabel = new System.Windows.Forms.Label();
            this.controls.emailLabel = new System.Windows.Forms.Label();
            this.controls.forumLabel = new System.Windows.Forms.Label();
            this.controls.donateLabel = new System.Windows.Forms.Label();
            this.controls.licenseLabel = new System.Windows.Forms.Label();
            this.controls.supportLabel = new System.Windows.Forms.Label();
            this.controls.creditLabel = new System.Windows.Forms.Label();
            this.controls.noteLabel = new System.Windows.Forms.Label();
            this.controls.closeButton = new System.Windows.Forms.Button();
            this.controls.aboutButton = new System.Windows.Forms.Button();
            this.controls.okButton = new System.Windows.Forms.Button();
            this.controls.donateButton = new System.Windows.Forms.Button();
            this.controls.mapView = new MapControl.MapControl();
            this.controls.optionsGroup.SuspendLayout();
            this.controls.mainMenu.SuspendLayout();
            this.controls.statusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // detailsList
            // 
            this.controls.detailsList.CheckBoxes = true;
            this.controls.detailsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.controls.nameColumn,
            this.controls.statusColumn,
            this.controls.extraColumn,
            this.controls.dateColumn,
            this.controls.typeColumn,
            this.controls.pathColumn,
            this.controls.sizeColumn});
            this.controls.detailsList.FullRowSelect = true;
            this.controls.detailsList.GridLines = true;
            this.controls.detailsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.controls.detailsList.HideSelection = false;
            this.controls.detailsList.Location = new System.Drawing.Point(8, 27);
            this.controls.detailsList.MultiSelect = false;
            this.controls.detailsList.Name = "listView1";
            this.controls.detailsList.Size = new System.Drawing.Size(594, 161);
            this.controls.detailsList.TabIndex = 2;
            this.controls.detailsList.UseCompatibleStateImageBehavior = false;
            this.controls.detailsList.View = System.Windows.Forms.View.Details;
            this.controls.detailsList.SelectedIndexChanged += new System.EventHandler(this.OnDiskSelected);
            // 
            // nameColumn
            // 
            this.controls.nameColumn.Text = "Disk";
            this.controls.nameColumn.Width = 50;
            // 
            // statusColumn
            // 
            this.controls.statusColumn.Text = "Name";
            this.controls.statusColumn.Width = 70;
            // 
            // extraColumn
            // 
            this.controls.extraColumn.Text = "Filesystem";
            this.controls.extraColumn.Width = 130;
            // 
            // dateColumn
            // 
            this.controls.dateColumn.Text = "Total";
            this.controls.dateColumn.Width = 80;
            // 
            // typeColumn
            // 
            this.controls.typeColumn.Text = "Free";
            this.controls.typeColumn.Width = 80;
            // 
            // pathColumn
            // 
            this.controls.pathColumn.Text = "Free %";
            this.controls.pathColumn.Width = 70;
            // 
            // sizeColumn
            // 
            this.controls.sizeColumn.Text = "Fragmentation";
            this.controls.sizeColumn.Width = 110;
            // 
            // optionsGroup
            // 
            this.controls.optionsGroup.Controls.Add(this.controls.firstRadio);
            this.controls.optionsGroup.Controls.Add(this.controls.secondRadio);
            this.controls.optionsGroup.Controls.Add(this.controls.thirdRadio);
            this.controls.optionsGroup.Location = new System.Drawing.Point(8, 27);
            this.controls.optionsGroup.Name = Extern.DecodeString(2135558046, 0);
            this.controls.optionsGroup.Size = new System.Drawing.Size(245, 44);
            this.controls.optionsGroup.TabIndex = 3;
            this.controls.optionsGroup.TabStop = false;
            this.controls.optionsGroup.Text = Extern.DecodeString(2135558050, 0);
            this.controls.optionsGroup.Visible = false;
            // 
            // firstRadio
            // 
            this.controls.firstRadio.AutoSize = true;
            this.controls.firstRadio.Location = new System.Drawing.Point(203, 19);
            this.controls.firstRadio.Name = Extern.DecodeString(2135558069, 7);
            this.controls.firstRadio.Size = new System.Drawing.Size(36, 17);
            this.controls.firstRadio.TabIndex = 2;
            this.controls.firstRadio.Text = Extern.DecodeString(2135558079, 5);
            this.controls.firstRadio.UseVisualStyleBackColor = true;
            this.controls.firstRadio.CheckedChanged += new System.EventHandler(this.OnUpdateMap);
            // 
            // secondRadio
            // 
            this.controls.secondRadio.AutoSize = true;
            this.controls.secondRadio.Checked = true;
            this.controls.secondRadio.Location = new System.Drawing.Point(107, 19);
            this.controls.secondRadio.Name = Extern.DecodeString(2135557955, 3);
            this.controls.secondRadio.Size = new System.Drawing.Size(70, 17);
            this.controls.secondRadio.TabIndex = 1;
            this.controls.secondRadio.TabStop = true;
            this.controls.secondRadio.Text = Extern.DecodeString(2135557968, 7);
            this.controls.secondRadio.UseVisualStyleBackColor = true;
            this.controls.secondRadio.CheckedChanged += new System.EventHandler(this.OnUpdateMap);
            // 
            // thirdRadio
            // 
            this.controls.thirdRadio.AutoSize = true;
            this.controls.thirdRadio.Location = new System.Drawing.Point(6, 19);
            this.controls.thirdRadio.Name = Extern.DecodeString(2135557980, 7);
            this.controls.thirdRadio.Size = new System.Drawing.Size(76, 17);
            this.controls.thirdRadio.TabIndex = 0;
            this.controls.thirdRadio.Text = Extern.DecodeString(2135557999, 2);
            this.controls.thirdRadio.UseVisualStyleBackColor = true;
            this.controls.thirdRadio.CheckedChanged += new System.EventHandler(this.OnUpdateMap);
            // 
            // defragButton
            // 
            this.controls.defragButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.controls.defragButton.Location = new System.Drawing.Point(34, 194);
            this.controls.defragButton.Name = "btnDefrag";
            this.controls.defragButton.Size = new System.Drawing.Size(132, 27);
            this.controls.defragButton.TabIndex = 4;
            this.controls.defragButton.Text = "&Defragment";
            this.controls.defragButton.UseVisualStyleBackColor = true;
            this.controls.defragButton.Click += new System.EventHandler(this.OnRunDefrag);
            // 
            // analyzeButton
            // 
            this.controls.analyzeButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.controls.analyzeButton.Location = new System.Drawing.Point(172, 194);
            this.controls.analyzeButton.Name = "btnAnalyze";
            this.controls.analyzeButton.Size = new System.Drawing.Size(132, 27);
            this.controls.analyzeButton.TabIndex = 7;
            this.controls.analyzeButton.Text = "A&nalyze";
            this.controls.analyzeButton.UseVisualStyleBackColor = true;
            this.controls.analyzeButton.Click += new System.EventHandler(this.OnRunAnalysis);
            // 
            // optimizeButton
            // 
            this.controls.optimizeButton.Font = new System.Drawing.Font(Extern.DecodeString(2135557103, 8), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.controls.optimizeButton.Location = new System.Drawing.Point(310, 194);
            this.controls.optimizeButton.Name = "btnRebuild";
            this.controls.optimizeButton.Size = new System.Drawing.Size(132, 27);
            this.controls.optimizeButton.TabIndex = 8;
            this.controls.optimizeButton.Text = "&Optimize";
            this.controls.optimizeButton.UseVisualStyleBackColor = true;
            this.controls.optimizeButton.Click += new System.EventHandler(this.OnRunOptimize);
            // 
            // stopButton
            // 
            this.controls.stopButton.Enabled = false;
            this.controls.stopButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.controls.stopButton.Location = new System.Drawing.Point(448, 194);
            this.controls.stopButton.Name = "btnCancel";
            this.controls.stopButton.Size = new System.Drawing.Size(132, 27);
            this.controls.stopButton.TabIndex = 9;
            this.controls.stopButton.Text = "&Stop";
            this.controls.stopButton.UseVisualStyleBackColor = true;
            this.controls.stopButton.Click += new System.EventHandler(this.OnStop);
            // 
            // mainMenu
            // 
            this.controls.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.controls.fileMenu,
            this.controls.optionsMenuItem,
            this.controls.checkMenuItem,
            this.controls.languageMenuItem,
            this.controls.aboutMenuItem});
            this.controls.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.controls.mainMenu.Name = Extern.DecodeString(2135557838, 4);
            this.controls.mainMenu.Size = new System.Drawing.Size(609, 24);
            this.controls.mainMenu.TabIndex = 10;
            this.controls.mainMenu.Text = Extern.DecodeString(2135557837, 7);
            // 
            // fileMenu
            // 
            this.controls.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.controls.defragMenuItem,
            this.controls.analyzeMenuItem,
            this.controls.optimizeMenuItem,
            this.controls.stopMenuItem,
            this.controls.exitMenuItem});
            this.controls.fileMenu.Name = Extern.DecodeString(2135557848, 1);
            this.controls.fileMenu.Size = new System.Drawing.Size(37, 20);
            this.controls.fileMenu.Text = Extern.DecodeString(2135557877, 4);
            // 
            // defragMenuItem
            // 
            this.controls.defragMenuItem.Name = Extern.DecodeString(2135557883, 2);
            this.controls.defragMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.controls.defragMenuItem.Size = new System.Drawing.Size(156, 22);
            this.controls.defragMenuItem.Text = Extern.DecodeString(2135557895, 0);
            this.controls.defragMenuItem.Click += new System.EventHandler(this.OnDefragMenu);
            // 
            // analyzeMenuItem
            // 
            this.controls.analyzeMenuItem.Name = Extern.DecodeString(2135557777, 3);
            this.controls.analyzeMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.controls.analyzeMenuItem.Size = new System.Drawing.Size(156, 22);
            this.controls.analyzeMenuItem.Text = Extern.DecodeString(2135557918, 3);
            this.controls.analyzeMenuItem.Click += new System.EventHandler(this.OnAnalysisMenu);
            // 
            // optimizeMenuItem
            // 
            this.controls.optimizeMenuItem.Name = Extern.DecodeString(2135557809, 1);
            this.controls.optimizeMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.controls.optimizeMenuItem.Size = new System.Drawing.Size(156, 22);
            this.controls.optimizeMenuItem.Text = Extern.DecodeString(2135557941, 3);
            this.controls.optimizeMenuItem.Click += new System.EventHandler(this.OnOptimizeMenu);
            // 
            // stopMenuItem
            // 
            this.controls.stopMenuItem.Enabled = false;
            this.controls.stopMenuItem.Name = Extern.DecodeString(2135557718, 2);
            this.controls.stopMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.controls.stopMenuItem.Size = new System.Drawing.Size(156, 22);
            this.controls.stopMenuItem.Text = Extern.DecodeString(2135557839, 2);
            this.controls.stopMenuItem.Click += new System.EventHandler(this.OnStopMenu);
            // 
            // exitMenuItem
            // 
            this.controls.exitMenuItem.Name = Extern.DecodeString(2135557736, 4);
            this.controls.exitMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.controls.exitMenuItem.Size = new System.Drawing.Size(156, 22);
            this.controls.exitMenuItem.Text = Extern.DecodeString(2135557644, 8);
            this.controls.exitMenuItem.Click += new System.EventHandler(this.OnExit);
            // 
            // optionsMenuItem
            // 
            this.controls.optionsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.controls.viewMenuItem});
            this.controls.optionsMenuItem.Name = Extern.DecodeString(2135557642, 6);
            this.controls.optionsMenuItem.Size = new System.Drawing.Size(48, 20);
            this.controls.optionsMenuItem.Text = Extern.DecodeString(2135557666, 5);
            this.controls.optionsMenuItem.Visible = false;
            // 
            // viewMenuItem
            // 
            this.controls.viewMenuItem.Name = Extern.DecodeString(2135557676, 3);
            this.controls.viewMenuItem.Size = new System.Drawing.Size(67, 22);
            // 
            // checkMenuItem
            // 
            this.controls.checkMenuItem.Name = Extern.DecodeString(2135557568, 2);
            this.controls.checkMenuItem.Size = new System.Drawing.Size(44, 20);
            this.controls.checkMenuItem.Text = Extern.DecodeString(2135557605, 3);
            this.controls.checkMenuItem.Click += new System.EventHandler(this.OnCheckMenu);
            // 
            // languageMenuItem
            // 
            this.controls.languageMenuItem.Name = Extern.DecodeString(2135557609, 6);
            this.controls.languageMenuItem.Size = new System.Drawing.Size(116, 20);
            this.controls.languageMenuItem.Text = Extern.DecodeString(2135557515, 3);
            this.controls.languageMenuItem.Click += new System.EventHandler(this.OnLanguageMenu);
            // 
            // aboutMenuItem
            // 
            this.controls.aboutMenuItem.Name = Extern.DecodeString(2135557539, 7);
            this.controls.aboutMenuItem.Size = new System.Drawing.Size(52, 20);
            this.controls.aboutMenuItem.Text = Extern.DecodeString(2135556738, 0);
            this.controls.aboutMenuItem.Click += new System.EventHandler(this.OnAboutMenu);
            // 
            // statusBar
            // 
            this.controls.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.controls.statusLabel,
            this.controls.progressBar});
            this.controls.statusBar.Location = new System.Drawing.Point(0, 433);
            this.controls.statusBar.Name = Extern.DecodeString(2135557561, 6);
            this.controls.statusBar.Size = new System.Drawing.Size(609, 22);
            this.controls.statusBar.SizingGrip = false;
            this.controls.statusBar.TabIndex = 11;
            this.controls.statusBar.Text = Extern.DecodeString(2135557559, 8);
            // 
            // statusLabel
            // 
            this.controls.statusLabel.AutoSize = false;
            this.controls.statusLabel.Name = Extern.DecodeString(2135557449, 5);
            this.controls.statusLabel.Size = new System.Drawing.Size(130, 17);
            this.controls.statusLabel.Text = Extern.DecodeString(2135557458, 0);
            // 
            // progressBar
            // 
            this.controls.progressBar.Name = Extern.DecodeString(2135557474, 8);
            this.controls.progressBar.Size = new System.Drawing.Size(470, 16);
            // 
            // headingLabel
            // 
            this.controls.headingLabel.AutoSize = true;
            this.controls.headingLabel.Location = new System.Drawing.Point(615, 45);
            this.controls.headingLabel.Name = Extern.DecodeString(2135557502, 6);
            this.controls.headingLabel.Size = new System.Drawing.Size(0, 13);
            this.controls.headingLabel.TabIndex = 13;
            // 
            // versionLabel
            // 
            this.controls.versionLabel.AutoSize = true;
            this.controls.versionLabel.Location = new System.Drawing.Point(615, 97);
            this.controls.versionLabel.Name = Extern.DecodeString(2135557378, 5);
            this.controls.versionLabel.Size = new System.Drawing.Size(0, 13);
            this.controls.versionLabel.TabIndex = 17;
            // 
            // copyrightLabel
            // 
            this.controls.copyrightLabel.AutoSize = true;
            this.controls.copyrightLabel.Location = new System.Drawing.Point(615, 71);
            this.controls.copyrightLabel.Name = Extern.DecodeString(2135557380, 6);
            this.controls.copyrightLabel.Size = new System.Drawing.Size(0, 13);
            this.controls.copyrightLabel.TabIndex = 15;
            // 
            // authorLabel
            // 
            this.controls.authorLabel.AutoSize = true;
            this.controls.authorLabel.Location = new System.Drawing.Point(615, 123);
            this.controls.authorLabel.Name = Extern.DecodeString(2135557387, 2);
            this.controls.authorLabel.Size = new System.Drawing.Size(0, 13);
            this.controls.authorLabel.TabIndex = 19;
            // 
            // websiteLabel
            // 
            this.controls.websiteLabel.AutoSize = true;
            this.controls.websiteLabel.Location = new System.Drawing.Point(615, 175);
            this.controls.websiteLabel.Name = Extern.DecodeString(2135557393, 5);
            this.controls.websiteLabel.Size = new System.Drawing.Size(0, 13);
            this.controls.websiteLabel.TabIndex = 23;
            // 
            // emailLabel
            // 
            this.controls.emailLabel.AutoSize = true;
            this.controls.emailLabel.Location = new System.Drawing.Point(615, 149);
            this.controls.emailLabel.Name = Extern.DecodeString(2135557394, 1);
            this.controls.emailLabel.Size = new System.Drawing.Size(0, 13);
            this.controls.emailLabel.TabIndex = 21;
            // 
            // forumLabel
            // 
            this.controls.forumLabel.AutoSize = true;
            this.controls.forumLabel.Location = new System.Drawing.Point(615, 201);
            this.controls.forumLabel.Name = Extern.DecodeString(2135557404, 2);
            this.controls.forumLabel.Size = new System.Drawing.Size(0, 13);
            this.controls.forumLabel.TabIndex = 25;
            // 
            // donateLabel
            // 
            this.controls.donateLabel.AutoSize = true;
            this.controls.donateLabel.Location = new System.Drawing.Point(615, 253);
            this.controls.donateLabel.Name = Extern.DecodeString(2135557412, 1);
            this.controls.donateLabel.Size = new System.Drawing.Size(0, 13);
            this.controls.donateLabel.TabIndex = 29;
            // 
            // licenseLabel
            // 
            this.controls.licenseLabel.AutoSize = true;
            this.controls.licenseLabel.Location = new System.Drawing.Point(615, 227);
            this.controls.licenseLabel.Name = Extern.DecodeString(2135557415, 7);
            this.controls.licenseLabel.Size = new System.Drawing.Size(0, 13);
            this.controls.licenseLabel.TabIndex = 27;
            // 
            // supportLabel
            // 
            this.controls.supportLabel.AutoSize = true;
            this.controls.supportLabel.Location = new System.Drawing.Point(615, 279);
            this.controls.supportLabel.Name = Extern.DecodeString(2135557420, 3);
            this.controls.supportLabel.Size = new System.Drawing.Size(0, 13);
            this.controls.supportLabel.TabIndex = 31;
            // 
            // creditLabel
            // 
            this.controls.creditLabel.AutoSize = true;
            this.controls.creditLabel.Location = new System.Drawing.Point(615, 305);
            this.controls.creditLabel.Name = Extern.DecodeString(2135557430, 3);
            this.controls.creditLabel.Size = new System.Drawing.Size(0, 13);
            this.controls.creditLabel.TabIndex = 33;
            // 
            // noteLabel
            // 
            this.controls.noteLabel.AutoSize = true;
            this.controls.noteLabel.BackColor = System.Drawing.Color.Transparent;
            this.controls.noteLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.controls.noteLabel.ForeColor = System.Drawing.Color.Blue;
            this.controls.noteLabel.Location = new System.Drawing.Point(500, 427);
            this.controls.noteLabel.Name = Extern.DecodeString(2135557101, 3);
            this.controls.noteLabel.Size = new System.Drawing.Size(107, 13);
            this.controls.noteLabel.TabIndex = 34;
            this.controls.noteLabel.Text = Extern.DecodeString(2135557424, 3);
            this.controls.noteLabel.Click += new System.EventHandler(this.OnNoteClick);
            // 
            // closeButton
            // 
            this.controls.closeButton.Location = new System.Drawing.Point(448, 397);
            this.controls.closeButton.Name = Extern.DecodeString(2135556810, 1);
            this.controls.closeButton.Size = new System.Drawing.Size(132, 27);
            this.controls.closeButton.TabIndex = 38;
            this.controls.closeButton.Text = Extern.DecodeString(2135557327, 2);
            this.controls.closeButton.UseVisualStyleBackColor = true;
            this.controls.closeButton.Click += new System.EventHandler(this.OnCloseClick);
            // 
            // aboutButton
            // 
            this.controls.aboutButton.Location = new System.Drawing.Point(310, 397);
            this.controls.aboutButton.Name = Extern.DecodeString(2135557325, 7);
            this.controls.aboutButton.Size = new System.Drawing.Size(132, 27);
            this.controls.aboutButton.TabIndex = 37;
            this.controls.aboutButton.Text = Extern.DecodeString(2135556743, 5);
            this.controls.aboutButton.UseVisualStyleBackColor = true;
            this.controls.aboutButton.Click += new System.EventHandler(this.OnAboutClick);
            // 
            // okButton
            // 
            this.controls.okButton.Location = new System.Drawing.Point(172, 397);
            this.controls.okButton.Name = Extern.DecodeString(2135557341, 1);
            this.controls.okButton.Size = new System.Drawing.Size(132, 27);
            this.controls.okButton.TabIndex = 36;
            this.controls.okButton.Text = Extern.DecodeString(2135557518, 6);
            this.controls.okButton.UseVisualStyleBackColor = true;
            this.controls.okButton.Click += new System.EventHandler(this.OnOkClick);
            // 
            // donateButton
            // 
            this.controls.donateButton.Location = new System.Drawing.Point(34, 397);
            this.controls.donateButton.Name = Extern.DecodeString(2135557349, 3);
            this.controls.donateButton.Size = new System.Drawing.Size(132, 27);
            this.controls.donateButton.TabIndex = 35;
            this.controls.donateButton.Text = Extern.DecodeString(2135557604, 2);
            this.controls.donateButton.UseVisualStyleBackColor = true;
            this.controls.donateButton.Click += new System.EventHandler(this.OnDonateClick);
            // 
            // mapView
            // 
            this.controls.mapView.BackColor = System.Drawing.Color.Transparent;
            this.controls.mapView.ClusterColumns = 74;
            this.controls.mapView.ClusterRows = 14;
            this.controls.mapView.ClusterSize = 8;
            mapColors.CompressedOverlimitSpace = System.Drawing.Color.Gold;
            mapColors.CompressedSpace = System.Drawing.Color.Yellow;
            mapColors.Default = System.Drawing.Color.White;
            mapColors.DirOverlimitSpace = System.Drawing.Color.Gold;
            mapColors.DirSpace = System.Drawing.Color.Yellow;
            mapColors.FragmOverlimitSpace = System.Drawing.Color.Tomato;
            mapColors.FragmSpace = System.Drawing.Color.Red;
            mapColors.FreeSpace = System.Drawing.Color.LemonChiffon;
            mapColors.MFTSpace = System.Drawing.Color.Purple;
            mapColors.SystemOverlimitSpace = System.Drawing.Color.LimeGreen;
            mapColors.SystemSpace = System.Drawing.Color.Lime;
            mapColors.TemporarySystemSpace = System.Drawing.Color.Aqua;
            mapColors.UnfragmOverlimitSpace = System.Drawing.Color.RoyalBlue;
            mapColors.UnfragmSpace = System.Drawing.Color.Blue;
            this.controls.mapView.Colors = mapColors;
            this.controls.mapView.Compressed = 0;
            this.controls.mapView.Dirs = 0;
            this.controls.mapView.Files = 0;
            this.controls.mapView.Fragmented = 0;
            this.controls.mapView.Location = new System.Drawing.Point(8, 227);
            this.controls.mapView.MFT = null;
            this.controls.mapView.Name = Extern.DecodeString(2135557344, 8);
            this.controls.mapView.Size = new System.Drawing.Size(594, 164);
            this.controls.mapView.TabIndex = 6;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(609, 455);
            this.Controls.Add(this.controls.closeButton);
            this.Controls.Add(this.controls.aboutButton);
            this.Controls.Add(this.controls.okButton);
            this.Controls.Add(this.controls.donateButton);
            this.Controls.Add(this.controls.noteLabel);
            this.Controls.Add(this.controls.creditLabel);
            this.Controls.Add(this.controls.supportLabel);
            this.Controls.Add(this.controls.donateLabel);
            this.Controls.Add(this.controls.licenseLabel);
            this.Controls.Add(this.controls.forumLabel);
            this.Controls.Add(this.controls.websiteLabel);
            this.Controls.Add(this.controls.emailLabel);
            this.Controls.Add(this.controls.authorLabel);
            this.Controls.Add(this.controls.versionLabel);
            this.Controls.Add(this.controls.copyrightLabel);
            this.Controls.Add(this.controls.headingLabel);
            this.Controls.Add(this.controls.statusBar);
            this.Controls.Add(this.controls.stopButton);
            this.Controls.Add(this.controls.optimizeButton);
            this.Controls.Add(this.controls.analyzeButton);
            this.Controls.Add(this.controls.mapView);
            this.Controls.Add(this.controls.defragButton);
            this.Controls.Add(this.controls.optionsGroup);
            this.Controls.Add(this.controls.detailsList);
            this.Controls.Add(this.controls.mainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.controls.mainMenu;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(625, 493);
            this.MinimumSize = new System.Drawing.Size(625, 493);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SoftDefrag";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.controls.optionsGroup.ResumeLayout(false);
            this.controls.optionsGroup.PerformLayout();
            this.controls.mainMenu.ResumeLayout(false);
            this.controls.mainMenu.PerformLayout();
            this.controls.statusBar.ResumeLayout(false);
            this.controls.statusBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The static constructor runs once before the first instance is built, so Extern.ErrCodes
        /// is initialized before any call in the instance constructor.
        /// </summary>
        static Form1()
        {
            Extern.ErrCodes.EnsureInitialized();
        }
    }
}
