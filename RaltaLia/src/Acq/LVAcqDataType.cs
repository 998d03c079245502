namespace RaltaLia.Acq
{
	/// <summary>
	/// Type code of an acquisition record. The receiver routes each record to the buffers
	/// registered under the same code, so the names that the writer (the acquisition server)
	/// and the readers (the instrument programs) use for one record share one value.
	/// </summary>
	public enum LVAcqDataType
	{
		/// <summary>No record type.</summary>
		Unknown = 0,
		/// <summary>VCO frequency read-back.</summary>
		ASK_FREQ = 1,
		/// <summary>Name the main program's records use for the VCO frequency.</summary>
		COMMANDPACKET = ASK_FREQ,
		/// <summary>Power meter reading.</summary>
		POWERMETER = 2,
		/// <summary>Name the power meter program uses.</summary>
		PowerMeter = POWERMETER,
		/// <summary>Oscilloscope capture.</summary>
		SCOPE = 3,
		/// <summary>Name the oscilloscope program uses.</summary>
		LVScopeMW = SCOPE,
		/// <summary>Ammeter and voltmeter readings (see AmVoltmeter.DAT_AMVOLTMETER).</summary>
		VOLTMETER = 4,
		/// <summary>SWR bridge filter output; the SWR meter program writes the code 0xFA.</summary>
		SWRFILTEROUT = 0xFA
	}
}
