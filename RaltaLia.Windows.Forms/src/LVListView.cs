using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// List view whose column headers its form translates through their TranslationIDs.
	/// </summary>
	public class LVListView : ListView
	{
	}
}
