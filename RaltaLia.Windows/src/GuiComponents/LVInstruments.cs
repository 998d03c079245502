using System.ComponentModel;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Instruments a probe belongs to (probe tool window categories). The description is the
	/// translation key of the instrument's name.
	/// </summary>
	public enum LVInstruments
	{
		[Description("LKEY_32")]
		PowerMeter = 0,
		[Description("LKEY_33")]
		SWRMeter = 1,
		[Description("LKEY_34")]
		AmVoltmeter = 2,
		[Description("LKEY_35")]
		Scope = 3,
		[Description("LKEY_36")]
		DataTable = 4,
		[Description("LKEY_37")]
		SmithChart = 5,
	}
}
