using System.Drawing.Printing;

namespace RaltaLia.Drawing
{
	/// <summary>
	/// Hard margins of the printer (the part of the sheet it cannot print on), in the units of
	/// PrintPageEventArgs.MarginBounds (hundredths of an inch).
	/// </summary>
	public class PrinterBounds
	{
		private float mHardMarginLeft;
		private float mHardMarginTop;

		public PrinterBounds(PrintPageEventArgs paramEvent)
		{
			mHardMarginLeft = paramEvent.PageSettings.HardMarginX;
			mHardMarginTop = paramEvent.PageSettings.HardMarginY;
		}

		public float HardMarginLeft
		{
			get { return mHardMarginLeft; }
		}

		public float HardMarginTop
		{
			get { return mHardMarginTop; }
		}
	}
}
