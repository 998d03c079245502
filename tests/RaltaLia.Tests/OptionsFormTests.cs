using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.App;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>
	/// Part 001's options dialog hides itself on OK or Cancel; the window it was shown over is
	/// usable again (Mono left it disabled).
	/// </summary>
	[Collection("WinForms")]
	public class OptionsFormTests
	{
		[Fact]
		public void CancelGivesTheMainWindowBack()
		{
			// The dialog translates itself for the UI culture, which must be a real one.
			CultureInfo aCulture = Thread.CurrentThread.CurrentUICulture;
			Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
			try
			{
				using (Form aMain = new Form())
				using (OptionsForm aOptions = new OptionsForm())
				{
					aMain.Show();
					System.Windows.Forms.Timer aTimer = new System.Windows.Forms.Timer();
					aTimer.Interval = 300;
					aTimer.Tick += delegate
					{
						aTimer.Stop();
						((Button)aOptions.Controls.Find("cancelButton", true)[0]).PerformClick();
					};
					aTimer.Start();
					aOptions.ShowDialog(aMain);
					Assert.False(aOptions.Visible);
					Assert.True(aMain.Enabled);
				}
			}
			finally
			{
				Thread.CurrentThread.CurrentUICulture = aCulture;
			}
		}
	}
}
