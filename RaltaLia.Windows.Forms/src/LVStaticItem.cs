using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Tool bar item that hosts one control (a text box, a combo box, ...) created by the derived
	/// item for the form that shows it.
	/// </summary>
	public class LVStaticItem
	{
		/// <summary>
		/// The hosted control, created by the derived item.
		/// </summary>
		protected Control mControl;
		/// <summary>
		/// Form that shows the item.
		/// </summary>
		protected Form mParentForm;
	}
}
