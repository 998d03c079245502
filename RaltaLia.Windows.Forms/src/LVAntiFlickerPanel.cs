using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Panel painted through a double buffer, so that its children do not flicker when it is
	/// redrawn.
	/// </summary>
	public class LVAntiFlickerPanel : Panel
	{
		public LVAntiFlickerPanel()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
		}
	}
}
