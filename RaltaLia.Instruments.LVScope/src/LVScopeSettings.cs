using System;
using System.ComponentModel;

using RaltaLia;

namespace RaltaLia.Instruments.LVScope
{
	/// <summary>
	/// Settings of the oscilloscope: the two channels, the trigger, the time base and the run
	/// state. Every change of a setting is written to the acquisition module through Write.
	/// </summary>
	public class LVScopeSettings : LVCommonSettings
	{
		#region Ids
		/// <summary>
		/// Ids of the settings.
		/// </summary>
		public enum Setting
		{
			Port1_Input = 0,
			Port1_Gain,
			Port1_Coupling,
			Port1_Position,
			Port2_Input,
			Port2_Gain,
			Port2_Coupling,
			Port2_Position,
			Trigger_Source,
			Trigger_Mode,
			Trigger_Level,
			Trigger_Slope,
			External_Trigger_Coupling,
			TimeBase,
			XYSampling,
			XY_Input,
			Run,
			Run_TimeBase,
			Acq_Status,
			Enable_MW_Ch1,
			MW_Position_Ch1
		}

		public const int SETTING_PORT_ID = (int)Setting.Port1_Input;
		public const int SETTING_PORT_ID_CH_2 = (int)Setting.Port2_Input;
		public const int SETTING_SCALE_CH_1 = (int)Setting.Port1_Gain;
		public const int SETTING_SCALE_CH_2 = (int)Setting.Port2_Gain;
		public const int SETTING_POSITION_CH_1 = (int)Setting.Port1_Position;
		public const int SETTING_POSITION_CH_2 = (int)Setting.Port2_Position;
		public const int SETTING_MW_POSITION_CH_1 = (int)Setting.MW_Position_Ch1;
		public const int SETTING_ENABLE_MW_CH_1 = (int)Setting.Enable_MW_Ch1;
		public const int SETTING_ACQ_STATUS = (int)Setting.Acq_Status;

		/// <summary>Curves of the display: channel A, channel B, and channel A as the microwave channel.</summary>
		public const int CHANNEL_A = 0;
		public const int CHANNEL_B = 1;
		public const int MW_CHANNEL_A = 2;
		#endregion

		#region Lists
		public enum Input
		{
			[Description("LKEY_52")]    // "Input 1"
			Input1 = 1,
			[Description("LKEY_53")]    // "Input 2"
			Input2 = 2
		}

		/// <summary>
		/// Volts per division, in millivolts.
		/// </summary>
		public enum Scale
		{
			[Description("LKEY_54")]    // "100 mV"
			_100_mV = 100,
			[Description("LKEY_55")]    // "1 V"
			_1_V = 1000
		}

		public enum Coupling
		{
			[Description("LKEY_34")]    // "DC"
			DC,
			[Description("LKEY_35")]    // "AC"
			AC,
			[Description("LKEY_36")]    // "Ground"
			GND
		}

		public enum Source
		{
			[Description("LKEY_16")]    // "Channel 1"
			Ch1,
			[Description("LKEY_17")]    // "Channel 2"
			Ch2
		}

		public enum TriggerMode
		{
			[Description("LKEY_39")]    // "Auto"
			Auto,
			[Description("LKEY_40")]    // "Normal"
			Normal
		}

		/// <summary>
		/// The value is what is sent as the trigger slope.
		/// </summary>
		public enum Slope
		{
			[Description("LKEY_37")]    // "Rising"
			Rising = 0,
			[Description("LKEY_38")]    // "Falling"
			Falling = 1
		}

		/// <summary>
		/// Time per division, in nanoseconds.
		/// </summary>
		public enum TimeBase
		{
			[Description("LKEY_56")]    // "1 ms"
			_1_ms = 1000000,
			[Description("LKEY_57")]    // "10 ms"
			_10_ms = 10000000
		}

		/// <summary>
		/// 0 displays the channels against time; any other value plots them X against Y.
		/// </summary>
		public enum XYMode
		{
			[Description("LKEY_43")]    // "Y(t)"
			YT = 0,
			[Description("LKEY_44")]    // "X-Y"
			XY = 1
		}
		#endregion

		/// <summary>
		/// Raised after a setting changed and was written.
		/// </summary>
		public event EventHandler Changed;

		public LVScopeSettings()
			: base()
		{
			LVSettingCategory[] both = new LVSettingCategory[] { new LVSettingCategory("Scope"), new LVSettingCategory("ScopeXY") };
			LVSettingCategory[] yt = new LVSettingCategory[] { new LVSettingCategory("Scope") };

			mSettings.Add(new LVComboBoxSetting(Input.Input1, (int)Setting.Port1_Input, "LKEY_21", "LKEY_59", "", typeof(Input), both));
			mSettings.Add(new LVComboBoxSetting(Scale._1_V, (int)Setting.Port1_Gain, "LKEY_22", "LKEY_59", "", typeof(Scale), both));
			mSettings.Add(new LVComboBoxSetting(Coupling.DC, (int)Setting.Port1_Coupling, "LKEY_23", "LKEY_59", "", typeof(Coupling), both));
			mSettings.Add(Position(Setting.Port1_Position, "LKEY_59", both));
			mSettings.Add(new LVComboBoxSetting(Input.Input2, (int)Setting.Port2_Input, "LKEY_21", "LKEY_60", "", typeof(Input), both));
			mSettings.Add(new LVComboBoxSetting(Scale._1_V, (int)Setting.Port2_Gain, "LKEY_22", "LKEY_60", "", typeof(Scale), both));
			mSettings.Add(new LVComboBoxSetting(Coupling.DC, (int)Setting.Port2_Coupling, "LKEY_23", "LKEY_60", "", typeof(Coupling), both));
			mSettings.Add(Position(Setting.Port2_Position, "LKEY_60", both));

			mSettings.Add(new LVComboBoxSetting(Source.Ch1, (int)Setting.Trigger_Source, "LKEY_58", "LKEY_30", "", typeof(Source), yt));
			mSettings.Add(new LVComboBoxSetting(TriggerMode.Auto, (int)Setting.Trigger_Mode, "LKEY_25", "LKEY_30", "", typeof(TriggerMode), yt));
			mSettings.Add(new LVSetting(0f, (int)Setting.Trigger_Level, "LKEY_26", "LKEY_30", "", typeof(float), yt, null,
				new IValidater[] { new LVTypeValidater(typeof(float)), new LVDomainValidater(-10f, 10f) }));
			mSettings.Add(new LVComboBoxSetting(Slope.Rising, (int)Setting.Trigger_Slope, "LKEY_27", "LKEY_30", "", typeof(Slope), yt));
			mSettings.Add(new LVComboBoxSetting(Coupling.DC, (int)Setting.External_Trigger_Coupling, "LKEY_28", "LKEY_30", "", typeof(Coupling), yt));

			mSettings.Add(new LVComboBoxSetting(TimeBase._1_ms, (int)Setting.TimeBase, "LKEY_31", "LKEY_31", "", typeof(TimeBase), yt));
			mSettings.Add(new LVComboBoxSetting(TimeBase._1_ms, (int)Setting.XYSampling, "LKEY_32", "LKEY_32", "", typeof(TimeBase),
				new LVSettingCategory[] { new LVSettingCategory("ScopeXY") }));
			mSettings.Add(new LVComboBoxSetting(XYMode.YT, (int)Setting.XY_Input, "LKEY_29", "LKEY_31", "", typeof(XYMode), both));

			// Not shown: the run state, the capture time and the acquisition status.
			mSettings.Add(new LVSetting(0, (int)Setting.Run, typeof(int)));
			mSettings.Add(new LVSetting(0f, (int)Setting.Run_TimeBase, typeof(float)));
			mSettings.Add(new LVSetting(EnabledDisabledEnum.Disabled, (int)Setting.Acq_Status, typeof(EnabledDisabledEnum)));
			mSettings.Add(new LVComboBoxSetting(EnabledDisabledEnum.Disabled, (int)Setting.Enable_MW_Ch1, "LKEY_33", "LKEY_16", "", typeof(EnabledDisabledEnum),
				new LVSettingCategory[] { new LVSettingCategory("ScopeXY") }));
			mSettings.Add(Position(Setting.MW_Position_Ch1, "LKEY_33", new LVSettingCategory[] { new LVSettingCategory("ScopeXY") }));
		}

		/// <summary>
		/// Writes one changed setting to the acquisition module.
		/// </summary>
		public virtual void Write(LVSetting setting)
		{
		}

		/// <summary>
		/// Writes every setting to the acquisition module.
		/// </summary>
		public virtual void Write()
		{
		}

		protected override void OnSettingsChanged(object sender, EventArgs args)
		{
			Write((LVSetting)sender);
			if (Changed != null)
				Changed(sender, args);
		}

		// Position of a trace's zero: the fraction of the screen below it, 0.5 in the middle.
		private LVSetting Position(Setting id, string categoryKey, LVSettingCategory[] categories)
		{
			return new LVSetting(0.5f, (int)id, "LKEY_24", categoryKey, "", typeof(float), categories, null,
				new IValidater[] { new LVTypeValidater(typeof(float)), new LVDomainValidater(0f, 1f) });
		}
	}
}
