using System.Windows.Forms;

namespace RaltaLia.Glob
{
	/// <summary>
	/// Message box that shows above every window, even when the program is not active (a
	/// message raised by a background thread).
	/// </summary>
	public static class TopMostMessageBox
	{
		public static DialogResult Show(string paramText, string paramCaption, MessageBoxButtons paramButtons)
		{
			using (Form aTopMost = new Form())
			{
				aTopMost.TopMost = true;
				aTopMost.ShowInTaskbar = false;
				aTopMost.StartPosition = FormStartPosition.Manual;
				aTopMost.Location = new System.Drawing.Point(-32000, -32000);
				aTopMost.Size = new System.Drawing.Size(1, 1);
				aTopMost.Show();
				aTopMost.Focus();
				return MessageBox.Show(aTopMost, paramText, paramCaption, paramButtons);
			}
		}
	}
}
