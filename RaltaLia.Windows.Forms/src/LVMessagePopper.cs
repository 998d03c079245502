using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Small window on top of the others that tells the user what the program is doing (e.g.
	/// "Connecting..."). It does not block: the caller goes on and closes it when done.
	/// </summary>
	public class LVMessagePopper
	{
		protected static Form mForm;
		protected static Label mLabel;

		public static void Show(string paramMessage)
		{
			if (mForm == null || mForm.IsDisposed)
			{
				mForm = new Form();
				mForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
				mForm.ControlBox = false;
				mForm.ShowInTaskbar = false;
				mForm.TopMost = true;
				mForm.StartPosition = FormStartPosition.CenterScreen;
				mForm.ClientSize = new Size(320, 80);
				mLabel = new Label();
				mLabel.Dock = DockStyle.Fill;
				mLabel.TextAlign = ContentAlignment.MiddleCenter;
				mForm.Controls.Add(mLabel);
			}
			mLabel.Text = paramMessage;
			mForm.Show();
			mForm.Refresh();
		}

		/// <summary>
		/// Changes the message of the open window; does nothing when none is open.
		/// </summary>
		public static void SetMessage(string paramMessage)
		{
			if (mForm == null || mForm.IsDisposed)
				return;
			mLabel.Text = paramMessage;
			mForm.Refresh();
		}

		public static void Close()
		{
			if (mForm != null && !mForm.IsDisposed)
				mForm.Close();
			mForm = null;
		}
	}

	/// <summary>
	/// LVMessagePopper with a button; ButtonClick tells when the user presses it. Close it with
	/// LVMessagePopper.Close.
	/// </summary>
	public class LVMessagePopperEx : LVMessagePopper
	{
		public delegate void LVMessagePopperExEvent();

		public static event LVMessagePopperExEvent ButtonClick;

		public static void Show(string paramMessage, string paramButtonText)
		{
			Show(paramMessage);
			mLabel.Dock = DockStyle.Top;
			mLabel.Height = 44;
			Button aButton = new Button();
			aButton.Text = paramButtonText;
			aButton.SetBounds((mForm.ClientSize.Width - 100) / 2, 48, 100, 24);
			aButton.Click += new System.EventHandler(OnButtonClick);
			mForm.Controls.Add(aButton);
			mForm.Refresh();
		}

		private static void OnButtonClick(object sender, System.EventArgs e)
		{
			if (ButtonClick != null)
				ButtonClick();
		}
	}
}
