using System;

using RaltaLia;

namespace RaltaLia.Instruments.LVAmVoltmeter
{
	/// <summary>
	/// Settings of the ammeter/voltmeter. The window (LVAmVoltmeterModuleForm) and the program
	/// (LVAmVoltmeterMW) name the refresh mode and the zero-adjust request differently; each pair
	/// of names below is one setting with one set of values.
	/// </summary>
	public class LVAmVoltmeterSettings : LVCommonSettings
	{
		/// <summary>
		/// Keys into the settings list (the Id of each setting).
		/// </summary>
		public enum Setting
		{
			/// <summary>How readings are asked for and shown (a RefreshMode).</summary>
			Refresh				= 0,
			ScreenRefreshState	= Refresh,
			/// <summary>Range code of the ammeter, 1, 2 or 4 (the gain of its input).</summary>
			ARange				= 1,
			/// <summary>Range code of the voltmeter, 1, 2 or 4 (the gain of its input).</summary>
			VRange				= 2,
			/// <summary>
			/// Step of the zero adjustment (a WTVzeroAdjustState); the window writes 1 to start
			/// it, which is its first step.
			/// </summary>
			ZeroAdjust			= 3,
			WTVzeroAdjustState	= ZeroAdjust
		}

		/// <summary>
		/// Stopped: no reading asked for or shown. Refresh: one reading is shown, then Stopped.
		/// ContinuousRefresh: every reading is shown.
		/// </summary>
		public enum RefreshMode
		{
			Stopped				= 0,
			Refresh				= 1,
			ContinuousRefresh	= 2,
			STOP				= Stopped,
			SINGLE_SHOT			= Refresh,
			USER_DEFINED		= ContinuousRefresh
		}

		/// <summary>
		/// Inputs of the acquisition box: the voltmeter is on input 1 (ADC1), the ammeter on
		/// input 2 (ADC2).
		/// </summary>
		public enum ModuleDaiPort
		{
			VoltmeterPort		= 1,
			AmmeterPort			= 2
		}

		/// <summary>
		/// Gains of an input, as the main program sends them; each is also the range code.
		/// </summary>
		public enum MWGain
		{
			G1					= 1,
			G10					= 2,
			G100				= 4
		}

		/// <summary>
		/// Steps of the zero adjustment, one per reading received: select the reference on the
		/// voltmeter, store its offset, select the reference on the ammeter, store its offset.
		/// </summary>
		public enum WTVzeroAdjustState
		{
			WTV_ZERO_NONE				= 0,
			WTV_VOLTAGE_DIODE_STATE		= 1,
			WTV_ZERO_COMMANDS			= 2,
			WTV_AMMETER_DIODE_STATE		= 3,
			WTV_ZEROING_DONE			= 4
		}

		/// <summary>
		/// Instantiate a settings object encapsulating the settings of the ammeter/voltmeter.
		/// </summary>
		public LVAmVoltmeterSettings()
		{
			mSettings.Add( new LVSetting( RefreshMode.Stopped, (int)Setting.Refresh, typeof( RefreshMode ) ) );

			mSettings.Add( new LVSetting( (int)MWGain.G1, (int)Setting.ARange, typeof( System.Int32 ) ) );

			mSettings.Add( new LVSetting( (int)MWGain.G1, (int)Setting.VRange, typeof( System.Int32 ) ) );

			mSettings.Add( new LVSetting( WTVzeroAdjustState.WTV_ZERO_NONE, (int)Setting.ZeroAdjust, typeof( WTVzeroAdjustState ) ) );
		}
	}
}
