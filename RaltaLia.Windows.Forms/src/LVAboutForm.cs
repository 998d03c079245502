using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// About box of an instrument: its caller sets the title, the program's name, its version and
	/// the years of its copyright.
	/// </summary>
	public class LVAboutForm : Form
	{
		private Label mNameLabel;
		private Label mVersionLabel;
		private Label mYearLabel;
		private Button mOkButton;

		public LVAboutForm()
		{
			mNameLabel = new Label();
			mNameLabel.Font = new Font(Font, FontStyle.Bold);
			mNameLabel.SetBounds(16, 16, 280, 20);
			mVersionLabel = new Label();
			mVersionLabel.SetBounds(16, 44, 280, 20);
			mYearLabel = new Label();
			mYearLabel.SetBounds(16, 68, 280, 20);
			mOkButton = new Button();
			mOkButton.Text = "OK";
			mOkButton.DialogResult = DialogResult.OK;
			mOkButton.SetBounds(116, 100, 80, 24);
			Controls.AddRange(new Control[] { mNameLabel, mVersionLabel, mYearLabel, mOkButton });
			AcceptButton = mOkButton;
			ClientSize = new Size(312, 136);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// Caption of the box.
		/// </summary>
		public string Title
		{
			set { Text = value; }
		}

		public string SoftName
		{
			set { mNameLabel.Text = value; }
		}

		public string Version
		{
			set { mVersionLabel.Text = value; }
		}

		/// <summary>
		/// Years of the copyright, e.g. "2004, 2008".
		/// </summary>
		public string Year
		{
			set { mYearLabel.Text = "\u00A9 " + value; }
		}
	}
}
