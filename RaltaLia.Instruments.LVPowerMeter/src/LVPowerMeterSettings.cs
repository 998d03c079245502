using System;

using RaltaLia;

namespace RaltaLia.Instruments.LVPowerMeter
{
	/// <summary>
	/// This class encapsulates the settings of the power meter.
	/// </summary>
	public class LVPowerMeterSettings : LVCommonSettings
	{
		/// <summary>
		/// Keys into the settings list; the constructor adds the settings in this order, so each
		/// value must equal its position in the list.
		/// </summary>
		public enum Setting	{
			Mode			= 0,
			Gain			= 1, 
			Range			= 2,
			ZeroAdjustMode	= 3,
			RFPower			= 4,
			PowerFactor		= 5
	}

		public enum Mode {
			[System.ComponentModel.Description("LKEY_13")] Lin               = 0, 
			[System.ComponentModel.Description("LKEY_14")] Log               = 1
	}

		/// <summary>
		/// _20dB follows _0dB, so it is 2; with _40dB at 4 the values run 1, 2, 4.
		/// </summary>
		public enum Gain {
			_0dB = 1,
			_20dB,
			_40dB = 4
	}

		/// <summary>
		/// Members starting with one underscore are positive or zero dBm; the double underscore
		/// marks -10 dBm.
		/// </summary>
		public enum Range {
			_10_dBm      = 0,
			_0_dBm       = 1,
			__10_dBm     = 2,
			_10_mW       = 3,
			_1_mW        = 4,
			_100_uW      = 5
	}

		/// <summary>
		/// Default value for mode setting.
		/// </summary>
		public const Mode DEFAULT_MODE = Mode.Lin;
		/// <summary>
		/// Default value for range setting.
		/// </summary>
		public const Range DEFAULT_RANGE = Range._10_mW;

		/// <summary>
		/// Instantiate a settings object encapsulating the various settings of the power meter.
		/// </summary>
		public LVPowerMeterSettings() 
		{
			mSettings.Add( new LVSetting( Mode.Lin,   (int)Setting.Mode, typeof( Mode ) ) );

			mSettings.Add( new LVSetting( Gain._0dB,  (int)Setting.Gain,  typeof( Gain ) ) );

			mSettings.Add( new LVSetting( Range._10_mW,   (int)Setting.Range,  typeof( Range ) ) );
			
			mSettings.Add( new LVSetting( 0,  (int)Setting.ZeroAdjustMode, typeof( System.Int32 ) ) );

			mSettings.Add( new LVSetting( false,  (int)Setting.RFPower, typeof( System.Boolean ) ) );

			// Power factor is a float held to the domain 0.5 to 1.0, starting at 1.0.
			mSettings.Add( new LVSetting( 1.0f,  (int)Setting.PowerFactor,
				typeof( System.Single ),
				new LVTypeValidater( typeof( System.Single ) ),
				new LVDomainValidater( 0.5f, 1.0f ) 
				)
				);
			mSettings[(int) Setting.PowerFactor ].Tag = typeof( Setting );			

		}

		/// <summary>
		/// This property get the setting with the specified key.
		/// </summary>
		new public LVSetting this[ Setting s ] { get { return base[ (int) s ]; } }

	}
}
