using System;

namespace RaltaLia
{
	/// <summary>
	/// Event of an instrument (loaded, closing, its table changed); crosses .NET Remoting, so it
	/// carries the instrument's type rather than the instrument.
	/// </summary>
	[Serializable]
	public class LVInstrumentEventArgs : EventArgs
	{
		private Type mInstrumentType;

		public LVInstrumentEventArgs(object paramInstrument)
		{
			mInstrumentType = paramInstrument.GetType();
		}

		/// <summary>
		/// Class of the instrument that raised the event.
		/// </summary>
		public Type InstrumentType
		{
			get { return mInstrumentType; }
		}
	}

	public delegate void InstrumentClosingHandler(LVInstrumentEventArgs e);
	public delegate void InstrumentLoadedHandler(LVInstrumentEventArgs e);
	public delegate void InstrumentModifyingHandler(LVInstrumentEventArgs e);
	public delegate void InstrumentModifyingSettingsHandler(LVInstrumentEventArgs e);
	public delegate void InstrumentSettingRFPowerHandler(LVInstrumentEventArgs e, bool rfPower);
}
