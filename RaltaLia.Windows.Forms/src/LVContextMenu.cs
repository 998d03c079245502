using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Context menu of a form; its items are translated with the form's other components.
	/// </summary>
	public class LVContextMenu : ContextMenu
	{
		private Form mParentForm;

		/// <summary>
		/// Form the menu belongs to.
		/// </summary>
		public Form ParentForm
		{
			get { return mParentForm; }
			set { mParentForm = value; }
		}
	}
}
