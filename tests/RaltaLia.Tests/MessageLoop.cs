using System;
using System.Collections;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;

namespace RaltaLia.Tests
{
	/// <summary>
	/// The tests run the programs' windows on their own thread: waiting pumps its message loop.
	/// </summary>
	internal static class MessageLoop
	{
		// Pumps the message loop until paramDone holds or paramMs have passed.
		public static bool Wait(Func<bool> paramDone, int paramMs)
		{
			DateTime aEnd = DateTime.Now.AddMilliseconds(paramMs);
			while (!paramDone() && DateTime.Now < aEnd)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return paramDone();
		}

		/// <summary>
		/// Shows paramDialog over a window and clicks its paramButton once it is up; the window
		/// must be usable again after (Mono left it disabled when the dialog hid itself).
		/// </summary>
		public static DialogResult ClickOver(Form paramDialog, string paramButton)
		{
			using (Form aMain = new Form())
			using (System.Windows.Forms.Timer aClicker = new System.Windows.Forms.Timer())
			{
				aClicker.Interval = 200;
				aClicker.Tick += delegate { if (paramDialog.Visible) ((Button)paramDialog.Controls[paramButton]).PerformClick(); };
				aMain.Show();
				aClicker.Start();
				DialogResult aResult = paramDialog.ShowDialog(aMain);
				Xunit.Assert.True(aMain.Enabled);
				return aResult;
			}
		}

		// Runs paramPreview and closes the preview once it draws into a preview (true), or after 5 s,
		// and the message box Mono's preview shows on a machine without a printer.
		public static bool PreviewDraws(PrintDocument paramDocument, Action paramPreview)
		{
			bool aDrawn = false;
			DateTime aEnd = DateTime.Now.AddSeconds(5);
			System.Windows.Forms.Timer aTimer = new System.Windows.Forms.Timer();
			aTimer.Interval = 50;
			aTimer.Tick += delegate
			{
				aDrawn |= paramDocument.PrintController.IsPreview;
				foreach (Form aForm in new ArrayList(Application.OpenForms))
					if ((aForm is PrintPreviewDialog || aForm.GetType().Name == "MessageBoxForm") && (aDrawn || DateTime.Now > aEnd))
						aForm.Close();
			};
			aTimer.Start();
			paramPreview();
			aTimer.Dispose();
			return aDrawn;
		}
	}
}
