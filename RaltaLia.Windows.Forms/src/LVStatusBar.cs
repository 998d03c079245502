using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Status bar whose panels its form translates through their TranslationIDs.
	/// </summary>
	public class LVStatusBar : StatusBar
	{
	}
}
