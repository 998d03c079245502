using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia
{
	/// <summary>
	/// Base of the classes that save and restore an instrument's window.
	/// </summary>
	public class LVSerializableHelper
	{
		/// <summary>
		/// True when a window at paramLocation of paramSize would not lie wholly on one screen.
		/// </summary>
		public bool IsInstrumentPartiallyHidden(Point paramLocation, Size paramSize)
		{
			Rectangle aWindow = new Rectangle(paramLocation, paramSize);
			foreach (Screen aScreen in Screen.AllScreens)
				if (aScreen.Bounds.Contains(aWindow))
					return false;
			return true;
		}
	}
}
