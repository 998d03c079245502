using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Instruments.LVDataTable
{
	/// <summary>
	/// Settings panel of the data table (the form holds one; none is shown).
	/// </summary>
	public class LVDataTableSettingsPanel : LVSettingsPanel
	{
	}
}
