using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Check box that its form translates through its TranslationID.
	/// </summary>
	public class LVCheckBox : CheckBox
	{
	}
}
