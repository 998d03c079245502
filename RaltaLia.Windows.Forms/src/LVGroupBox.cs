using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Group box that its form translates through its TranslationID.
	/// </summary>
	public class LVGroupBox : GroupBox
	{
	}
}
