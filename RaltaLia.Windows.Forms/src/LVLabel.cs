using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Label that its form translates through its TranslationID.
	/// </summary>
	public class LVLabel : Label
	{
	}
}
