using System.ComponentModel;

namespace RaltaLia.Instruments.LVScope
{
	/// <summary>
	/// Off/on state of an oscilloscope setting (acquisition status, microwave channel).
	/// </summary>
	public enum EnabledDisabledEnum
	{
		[Description("LKEY_41")]    // "Disabled"
		Disabled = 0,
		[Description("LKEY_42")]    // "Enabled"
		Enabled = 1
	}
}
