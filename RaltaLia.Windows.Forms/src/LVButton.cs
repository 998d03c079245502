using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Button that its form translates through its TranslationID.
	/// </summary>
	public class LVButton : Button
	{
	}
}
