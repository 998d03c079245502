using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Instruments.LVPowerMeter;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>
	/// The instruments' big readings are drawn although one line of their font is taller than
	/// their label (Mono's labels drew nothing then).
	/// </summary>
	[Collection("WinForms")]
	public class ReadingDisplayTests
	{
		[Fact]
		public void PowerMeterReadingIsDrawn()
		{
			using (LVPowerMeterDisplayForm aForm = new LVPowerMeterDisplayForm())
			{
				aForm.Show();
				aForm.DisplayValue = "12.3";
				Label aLabel = (Label)aForm.Controls.Find("displayLabel", true)[0];
				int aLit = 0;
				using (Bitmap aBitmap = new Bitmap(aLabel.Width, aLabel.Height))
				{
					aLabel.DrawToBitmap(aBitmap, new Rectangle(Point.Empty, aLabel.Size));
					for (int x = 0; x < aBitmap.Width; x++)
						for (int y = 0; y < aBitmap.Height; y++)
							if (aBitmap.GetPixel(x, y).ToArgb() == aLabel.ForeColor.ToArgb())
								aLit++;
				}
				Assert.True(aLit > 200, aLit + " pixels of the text's colour");
			}
		}
	}
}
