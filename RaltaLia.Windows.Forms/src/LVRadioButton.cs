using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Radio button that its form translates through its TranslationID.
	/// </summary>
	public class LVRadioButton : RadioButton
	{
	}
}
