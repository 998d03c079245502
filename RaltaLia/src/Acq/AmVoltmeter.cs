namespace RaltaLia.Acq
{
	/// <summary>
	/// Record type of the ammeter and voltmeter readings.
	/// </summary>
	public class AmVoltmeter
	{
		/// <summary>Type code of the ammeter/voltmeter records.</summary>
		public const int DAT_AMVOLTMETER = (int)LVAcqDataType.VOLTMETER;
	}

	/// <summary>
	/// Source codes of inputs 1 and 2 of the acquisition box (the ADC source field, 0x10 steps).
	/// </summary>
	public enum TargetAddresses
	{
		/// <summary>The probe input: the normal measurement.</summary>
		ADC_VARIABLE_PROBE = 0x00,
		/// <summary>The reference voltage read for the zero adjustment.</summary>
		ADC_AVDD = 0x20
	}
}
