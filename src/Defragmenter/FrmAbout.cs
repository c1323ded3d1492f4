/*
 * Builds the about dialog's controls on construction; clicking the OK button or either of two blue
 * labels starts a process for a string from Extern.DecodeString.
 */
using System.Windows.Forms;
using System;

namespace Defragmenter
{
	public partial class FrmAbout : Form
	{
        public FrmAbout() {
			this.InitializeComponent();
		}

		private void FrmAbout_Load(object sender, System.EventArgs e)
		{
		}

		private void BtnOK_Click(object sender, EventArgs e)
		{
			// StartProcess hands the string to Process.Start and ignores its two trailing numbers.
			StartProcess(Extern.DecodeString(2135556684, 6), 201, 189);
		}

		private void LblUrl_Click(object sender, EventArgs e)
		{
			StartProcess(Extern.DecodeString(2135556783, 3), 129, 245);
		}

		private void LblDetail_Click(object sender, EventArgs e)
		{
			StartProcess(Extern.DecodeString(2135556744, 2), 153, 237);
		}
	}
}
