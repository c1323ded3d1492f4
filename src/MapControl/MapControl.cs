using System.Drawing;
using System.Windows.Forms;

namespace MapControl
{
	/// <summary>
	/// The colour of each cluster state
	/// </summary>
	public class MapColors
	{
		public Color Default { get; set; }
		public Color FreeSpace { get; set; }
		public Color SystemSpace { get; set; }
		public Color SystemOverlimitSpace { get; set; }
		public Color FragmSpace { get; set; }
		public Color FragmOverlimitSpace { get; set; }
		public Color UnfragmSpace { get; set; }
		public Color UnfragmOverlimitSpace { get; set; }
		public Color MFTSpace { get; set; }
		public Color DirSpace { get; set; }
		public Color DirOverlimitSpace { get; set; }
		public Color CompressedSpace { get; set; }
		public Color CompressedOverlimitSpace { get; set; }
		public Color TemporarySystemSpace { get; set; }
	}

	/// <summary>
	/// The cluster map: ClusterColumns x ClusterRows cells of ClusterSize pixels, each in the
	/// colour of its state, and the disk's counts under the grid
	/// </summary>
	public class MapControl : Control
	{
		private int[] cells = new int[0];

		public int ClusterColumns { get; set; }
		public int ClusterRows { get; set; }
		public int ClusterSize { get; set; }
		public MapColors Colors { get; set; }
		public int Files { get; set; }
		public int Dirs { get; set; }
		public int Compressed { get; set; }
		public int Fragmented { get; set; }
		public string MFT { get; set; }

		public MapControl(){
			// Form1 gives the map a transparent background.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		public int GetMapSize(){
			return ClusterColumns * ClusterRows;
		}

		/// <summary>
		/// The state of cell (x, y): 0 to 12 as in paint order below, any other value Default
		/// </summary>
		public int this[int x, int y]{
			get { return cells[y * ClusterColumns + x]; }
			set {
				if(cells.Length != GetMapSize())
					cells = new int[GetMapSize()];
				cells[y * ClusterColumns + x] = value;
			}
		}

		protected override void OnPaint(PaintEventArgs e){
			Color[] colors = { Colors.FreeSpace, Colors.SystemSpace, Colors.SystemOverlimitSpace, Colors.FragmSpace,
				Colors.FragmOverlimitSpace, Colors.UnfragmSpace, Colors.UnfragmOverlimitSpace, Colors.MFTSpace, Colors.DirSpace,
				Colors.DirOverlimitSpace, Colors.CompressedSpace, Colors.CompressedOverlimitSpace, Colors.TemporarySystemSpace };
			for(int i = 0; i < cells.Length; i++){
				using(SolidBrush brush = new SolidBrush(cells[i] >= 0 && cells[i] < colors.Length ? colors[cells[i]] : Colors.Default))
					e.Graphics.FillRectangle(brush, i % ClusterColumns * ClusterSize, i / ClusterColumns * ClusterSize, ClusterSize - 1, ClusterSize - 1);
			}
			e.Graphics.DrawString(string.Format("Files: {0}    Dirs: {1}    Compressed: {2}    Fragmented: {3}    MFT: {4}",
				Files, Dirs, Compressed, Fragmented, MFT), Font, Brushes.Black, 0, ClusterRows * ClusterSize + 8);
			base.OnPaint(e);
		}
	}
}
