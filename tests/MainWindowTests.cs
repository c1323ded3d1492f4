/*
 * Drives the main window end to end. A shared fixture first writes files to drives C and D, then
 * runs Form1 on its own STA thread and waits until the window has shown. Helpers marshal reads and
 * actions onto that thread, send keys and poll for state. The tests run in declaration order on
 * one window and cover the drive list, the analyze, defrag, optimize and stop runs started by
 * button or key, the map's cell states and counts, the about dialog, an engine error, FormatSize
 * and the ways to exit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.Ui;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Defragmenter.Tests
{
	/// <summary>
	/// The main window as Program.Main starts it, on a thread of its own that runs its message
	/// loop, over drives C, D and E of stubs/volumes. C and D get the test's files.
	/// </summary>
	public sealed class MainWindow : IDisposable
	{
		/// <summary>
		/// Assigned on the UI thread; the test thread reads it only after shown.WaitOne, which
		/// makes the assignment visible.
		/// </summary>
		internal Form1 Form;
		private readonly Thread ui;

		public MainWindow(){
			// the runner moves to the tests' folder; the drives are in the folder stubs/volumes started in
			Directory.SetCurrentDirectory(Environment.GetEnvironmentVariable("PWD"));
			Directory.CreateDirectory(Path.Combine("C:\\", "sub"));
			File.WriteAllText(Path.Combine("C:\\", "a.txt"), "a");
			File.WriteAllText(Path.Combine("C:\\", "sub", "b.txt"), "b");
			// written in two pieces with a hole between: two extents
			using(FileStream f = File.Create(Path.Combine("C:\\", "frag.bin"))){
				f.Write(new byte[4096], 0, 4096);
				f.Seek(1 << 20, SeekOrigin.Begin);
				f.Write(new byte[4096], 0, 4096);
			}
			File.WriteAllText(Path.Combine("D:\\", "d.txt"), "d");
			// WaitOne has no timeout, so if the window never shows, the fixture blocks here.
			ManualResetEvent shown = new ManualResetEvent(false);
			ui = new Thread(() => {
				Form = new Form1();
				Form.Shown += (s, e) => shown.Set();
				Application.Run(Form);
			});
			// The apartment must be set before Start; setting it on a running thread throws.
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			shown.WaitOne();
		}

		internal FrmAbout.Form1Controls Controls {
			get { return ControlsOf(Form); }
		}

		internal static FrmAbout.Form1Controls ControlsOf(Form1 form){
			// If Form1 has no private instance field named controls, GetField returns null and
			// GetValue throws.
			return (FrmAbout.Form1Controls)typeof(Form1).GetField("controls", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		internal T On<T>(Func<T> read){
			// Invoke runs the delegate synchronously on the UI thread, returns its boxed result,
			// and rethrows any exception from it here.
			return (T)Form.Invoke(read);
		}

		internal void On(Action act){
			Form.Invoke(act);
		}

		/// <summary>
		/// A key pressed on the window, through the form's own command-key handling
		/// </summary>
		internal void Press(Keys keys){
			// 0x100 is WM_KEYDOWN. wParam carries only the key code with the modifiers masked off,
			// so Control+X sends X there, while keyData below keeps the modifiers.
			Message msg = Message.Create(Form.Handle, 0x100, (IntPtr)(keys & Keys.KeyCode), IntPtr.Zero);
			// ProcessCmdKey is protected, so it is reached by reflection and run on the UI thread,
			// where shortcut handling expects to be called.
			On(() => typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { msg, keys }));
		}

		internal static void WaitFor(Func<bool> done){
			// Polls up to 1000 times at 10 ms, about 10 seconds. The final assert checks once
			// more, so a timeout fails the test.
			for(int i = 0; i < 1000 && !done(); i++)
				Thread.Sleep(10);
			Assert.True(done());
		}

		/// <summary>
		/// Starts a run, checks that the buttons are off while it runs, and waits for its end
		/// </summary>
		internal void Run(Action start){
			// read in the same turn of the message loop, before the run can report its end
			Assert.Equal(new[] { false, false, false, true }, On(() => {
				start();
				// Defrag, analyze and optimize must be off while the run is going; only stop may
				// be on.
				return new[] { Controls.defragButton.Enabled, Controls.analyzeButton.Enabled, Controls.optimizeButton.Enabled, Controls.stopButton.Enabled };
			}));
			// The run counts as ended once analyze is enabled again; stop must then be off.
			WaitFor(() => On(() => Controls.analyzeButton.Enabled));
			Assert.False(On(() => Controls.stopButton.Enabled));
		}

		internal void Check(params int[] rows){
			// Checks exactly the given rows and unchecks all others; Check() with no rows unchecks
			// every row.
			On(() => { foreach(ListViewItem item in Controls.detailsList.Items) item.Checked = rows.Contains(item.Index); });
		}

		internal int[] Cells(){
			// Reads the cells row by row, so position y * ClusterColumns + x matches the control's
			// own cell order.
			return On(() => Enumerable.Range(0, Controls.mapView.ClusterRows).SelectMany(y => Enumerable.Range(0, Controls.mapView.ClusterColumns).Select(x => Controls.mapView[x, y])).ToArray());
		}

		public void Dispose(){
			// A window that is already closed, as after Ctrl+X, is not closed again; Join returns
			// once Application.Run has ended on the UI thread.
			if(!Form.IsDisposed)
				On(() => Form.Close());
			ui.Join();
		}
	}

	/// <summary>
	/// Runs the tests in the order they are written: they share one window, which the last closes.
	/// </summary>
	public sealed class InFileOrder : ITestCaseOrderer
	{
		public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase {
			// Sorts test cases by their methods' metadata tokens, which rise in the order the
			// methods are declared.
			return testCases.OrderBy(t => t.TestMethod.Method.ToRuntimeMethod().MetadataToken);
		}
	}

	[TestCaseOrderer("Defragmenter.Tests.InFileOrder", "Defragmenter.Tests")]
	public sealed class MainWindowTests : IClassFixture<MainWindow>
	{
		/// <summary>
		/// The single fixture shared by every test in this class.
		/// </summary>
		private readonly MainWindow w;

		public MainWindowTests(MainWindow window){
			w = window;
		}

		[Fact]
		public void ListsOneRowPerDrive(){
			string[][] rows = w.On(() => w.Controls.detailsList.Items.Cast<ListViewItem>()
				.Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray());
			Assert.Equal(new[] { "C:", "D:", "E:" }, rows.Select(r => r[0]));
			DriveInfo c = new DriveInfo("C:\\");
			// the free share is cut, not rounded
			string freePercent = ((int)((float)c.TotalFreeSpace / c.TotalSize * 100f)).ToString();
			// The columns are the name, root, drive type, total size, free size, free percent, and
			// an empty last column.
			Assert.Equal(new[] { "C:", "C:\\", "Fixed", DefragEngine.FormatSize((ulong)c.TotalSize), DefragEngine.FormatSize((ulong)c.TotalFreeSpace), freePercent, "" }, rows[0]);
			Assert.True(w.On(() => w.Controls.detailsList.Items[0].Selected && w.Controls.detailsList.Items[0].Checked));
		}

		[Fact]
		public void AnalyzeMapsTheCheckedDisk(){
			// Each run goes once through the button and once through the key, on the same disk,
			// and must give the same result both times.
			foreach(Action start in new Action[] { () => w.Controls.analyzeButton.PerformClick(), () => w.Press(Keys.F2) }){
				w.Check(0);
				w.Run(start);
				// C holds three files (a.txt, sub/b.txt, frag.bin) and one folder (sub); only
				// frag.bin is fragmented.
				Assert.Equal(new[] { 3, 1, 0, 1 }, w.On(() => new[] { w.Controls.mapView.Files, w.Controls.mapView.Dirs, w.Controls.mapView.Compressed, w.Controls.mapView.Fragmented }));
				int[] cells = w.Cells();
				// the fragmented file in two pieces, the folder, the two other files
				Assert.Equal(2, cells.Count(c => c == 3));
				Assert.Equal(1, cells.Count(c => c == 8));
				Assert.Equal(2, cells.Count(c => c == 5));
				// The two fragmented cells, one folder cell and two file cells leave every other
				// cell free.
				Assert.Equal(cells.Length - 5, cells.Count(c => c == 0));
				Assert.Equal(100, w.On(() => w.Controls.progressBar.Value));
			}
		}

		[Fact]
		public void DefragmentPutsTheFragmentedFileTogether(){
			foreach(Action start in new Action[] { () => w.Controls.defragButton.PerformClick(), () => w.Press(Keys.F1) }){
				w.Check(0);
				w.Run(start);
				Assert.Equal(0, w.On(() => w.Controls.mapView.Fragmented));
				int[] cells = w.Cells();
				Assert.DoesNotContain(3, cells);
				// frag.bin's two pieces now count as unfragmented, which makes four cells in state
				// 5 together with the two small files.
				Assert.Equal(4, cells.Count(c => c == 5));
				int first = Array.IndexOf(cells, 5);
				// At least one neighbour of the first file cell must also be a file cell.
				Assert.True(cells[first + 1] == 5 || cells[first - 1] == 5);
			}
		}

		[Fact]
		public void OptimizePacksTheUsedCellsToTheStart(){
			foreach(Action start in new Action[] { () => w.Controls.optimizeButton.PerformClick(), () => w.Press(Keys.F3) }){
				w.Check(0);
				w.Run(start);
				int[] cells = w.Cells();
				// The four file cells and the one folder cell, five in all, must fill the first
				// five cells.
				Assert.All(cells.Take(5), c => Assert.NotEqual(0, c));
				Assert.All(cells.Skip(5), c => Assert.Equal(0, c));
			}
		}

		[Fact]
		public void StopEndsTheRunAndDropsTheQueuedDisks(){
			foreach(Action stop in new Action[] { () => w.Controls.stopButton.PerformClick(), () => w.Press(Keys.F4) }){
				w.Check(0, 1);
				// Stop is pressed in the same UI turn as analyze, before D's job can start.
				w.Run(() => { w.Controls.analyzeButton.PerformClick(); stop(); });
				// D's job was queued behind C's and never ran
				Assert.Equal(0, DefragEngine.CurrentDisk);
				// Every cell of D's map is still -1, so D was never mapped.
				Assert.All(DefragEngine.Disks[1].ClusterMap, c => Assert.Equal(-1, c));
			}
		}

		[Fact]
		public void ChecksDisksRunOneAfterTheOtherAndTheMapFollows(){
			List<int> files = new List<int>();
			// Records the map's file count at each progress event.
			EventCallback seen = () => files.Add(w.Controls.mapView.Files);
			w.Check(0, 1);
			DefragEngine.Progressed += seen;
			w.Run(() => w.Controls.analyzeButton.PerformClick());
			DefragEngine.Progressed -= seen;
			// Three files while C is being analyzed, then D's single file d.txt, in that order.
			Assert.Equal(new[] { 3, 1 }, files.Distinct());
		}

		[Fact]
		public void SelectingARowShowsThatDisk(){
			w.On(() => w.Controls.detailsList.Items[1].Selected = true);
			// Selecting D's row shows d.txt as one file, no folders, and one file cell.
			Assert.Equal(new[] { 1, 0 }, w.On(() => new[] { w.Controls.mapView.Files, w.Controls.mapView.Dirs }));
			Assert.Equal(1, w.Cells().Count(c => c == 5));
			w.On(() => w.Controls.detailsList.Items[0].Selected = true);
			Assert.Equal(new[] { 3, 1 }, w.On(() => new[] { w.Controls.mapView.Files, w.Controls.mapView.Dirs }));
		}

		[Fact]
		public void AboutOpensTheAboutDialog(){
			foreach(Action open in new Action[] { () => w.Controls.aboutMenuItem.PerformClick(), () => w.Controls.aboutButton.PerformClick() }){
				// BeginInvoke queues the click without waiting, so the test thread keeps polling
				// even if the click does not return until the dialog closes.
				w.Form.BeginInvoke(open);
				MainWindow.WaitFor(() => w.On(() => Application.OpenForms.OfType<FrmAbout>().Any()));
				w.On(() => Application.OpenForms.OfType<FrmAbout>().Single().Close());
				MainWindow.WaitFor(() => w.On(() => !Application.OpenForms.OfType<FrmAbout>().Any()));
			}
		}

		[Fact]
		public void NothingCheckedStartsNothing(){
			int[] before = w.Cells();
			w.Check();
			w.On(() => w.Controls.analyzeButton.PerformClick());
			// With nothing checked the buttons stay as they were, and the map is unchanged.
			Assert.True(w.On(() => w.Controls.analyzeButton.Enabled && !w.Controls.stopButton.Enabled));
			Assert.Equal(before, w.Cells());
		}

		[Fact]
		public void AnEngineErrorIsShownAndUnloadsTheEngine(){
			// drive E's folder is gone, till the end of this test
			Directory.Move("E:\\", "E gone");
			// Row 2 is drive E, whose folder was just moved away.
			w.Check(2);
			w.On(() => w.Controls.analyzeButton.PerformClick());
			List<string> shown = new List<string>();
			// Two message boxes appear one after the other; the text of the first is checked and
			// the second is only closed.
			for(int box = 0; box < 2; box++){
				MainWindow.WaitFor(() => MessageBoxes().Any());
				Form message = MessageBoxes().First();
				// The box's text is read from its private msgbox_text field.
				shown.Add((string)message.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(message));
				message.Invoke((Action)message.Close);
				MainWindow.WaitFor(() => !MessageBoxes().Contains(message));
			}
			Assert.Contains("the disk cannot be read", shown[0]);
			MainWindow.WaitFor(() => w.On(() => w.Controls.analyzeButton.Enabled));
			// A negative result from the map call shows the engine is no longer loaded.
			Assert.True(Extern.udefrag_get_map(IntPtr.Zero, 1) < 0);
			// Reloads the engine at its previous map size so the tests that follow have one.
			DefragEngine.Initialize(DefragEngine.MapSize);
			Directory.Move("E gone", "E:\\");
		}

		private static Form[] MessageBoxes(){
			// Message boxes are found by their type name, because the type is not reachable
			// directly.
			return Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray();
		}

		[Fact]
		public void FormatSizeStepsUpEvery1024(){
			Assert.Equal("1023", DefragEngine.FormatSize(1023));
			// 1536 is 1.5 × 1024, and the expected text is formatted in the current culture.
			Assert.Equal(1.5f.ToString(), DefragEngine.FormatSize(1536));
			Assert.Equal("3", DefragEngine.FormatSize(3UL << 20));
			Assert.Equal("2", DefragEngine.FormatSize(2UL << 30));
			Assert.Equal("5", DefragEngine.FormatSize(5UL << 40));
			// 1 << 50 is 1024 units of 1 << 40, which is beyond the last step, so the result is
			// null.
			Assert.Null(DefragEngine.FormatSize(1UL << 50));
		}

		[Fact]
		public void ExitStopsTheRunUnloadsTheEngineAndClosesTheWindow(){
			// enough files on C that the run is still under way when the window is closed
			Directory.CreateDirectory(Path.Combine("C:\\", "many"));
			for(int i = 0; i < 5000; i++)
				File.WriteAllText(Path.Combine("C:\\", "many", i.ToString()), "m");
			foreach(string way in new[] { "close button", "title bar", "Ctrl+X" }){
				// Ctrl+X is tried last on the shared window; the other two ways each get a fresh
				// Form1 shown on the UI thread.
				Form1 form = way == "Ctrl+X" ? w.Form : w.On(() => { Form1 f = new Form1(); f.Show(); return f; });
				w.On(() => {
					foreach(ListViewItem item in MainWindow.ControlsOf(form).detailsList.Items) item.Checked = item.Index == 0;
					MainWindow.ControlsOf(form).analyzeButton.PerformClick();
				});
				Extern.STATISTIC st = new Extern.STATISTIC();
				double percentage = 0;
				// Waits until the engine reports a nonzero status, which means the run is under
				// way.
				MainWindow.WaitFor(() => Extern.udefrag_get_progress(ref st, ref percentage) == 0 && st.udefrag_status != 0);
				if(way == "close button")
					w.On(() => MainWindow.ControlsOf(form).closeButton.PerformClick());
				else if(way == "title bar")
					w.On(() => form.Close());
				else
					w.Press(Keys.Control | Keys.X);
				// the run had ended, short of the last file, when the engine was unloaded
				Extern.udefrag_get_progress(ref st, ref percentage);
				Assert.Equal(0, st.udefrag_status);
				// C has 5003 files, the 5000 here plus the fixture's three, and fewer than that
				// were counted.
				Assert.True(st.filecounter < 5003);
				Assert.True(form.IsDisposed || !form.Visible);
				Assert.True(Extern.udefrag_get_map(IntPtr.Zero, 1) < 0);
				// After a fresh window, the test waits for the engine's progress to reach 100 and
				// then reloads the engine so the next way can run.
				if(form != w.Form){
					MainWindow.WaitFor(() => DefragEngine.Progress == 100);
					DefragEngine.Initialize(DefragEngine.MapSize);
				}
			}
		}
	}
}
