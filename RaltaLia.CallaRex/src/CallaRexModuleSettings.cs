/*
 * Declares the controller module's hardware settings and pushes each change to the acquisition
 * controller. The enums hold raw codes, the constants give defaults and limits, and the
 * constructor registers one setting per Setting id in the "App" category. When a setting changes,
 * OnSettingsChanged gets the current module's IMWDaiController from its AcqFactory and switches on
 * the sender's Id. In most cases it hands the new value to a Set* call, follows it with the
 * matching Send* call and, for some settings, also notifies the CallaRexModule.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.Localization;

#endregion

namespace RaltaLia.CallaRex
{
    /// <summary>
    ///     Available settings for the controller.
    /// </summary>
    public class CallaRexModuleSettings : LVCommonSettings
    {
        #region Default values

        /// <summary>
        /// Decides which of the ControlVoltage and Frequency cases of OnSettingsChanged forwards to
        /// the module. Under Manual, a ControlVoltage change triggers VcoChanged; under Automatic,
        /// a Frequency change triggers SetVCO.
        /// </summary>
        public enum FreqControlEnum
        {
            [Description("LKEY_112")] Manual = 0x00,
            [Description("LKEY_113")] Automatic = 0x01
        }

        /// <summary>
        /// Defaults for the first constructor entries: RF power starts on, both modulations off,
        /// Automatic frequency control at 10.0 and a control voltage of 1.5.
        /// </summary>
        public const OnOffEnum DEFAULT_POWER = OnOffEnum.On;
        public const OnOffEnum DEFAULT_AMP_MODULATION = OnOffEnum.Off;
        public const OnOffEnum DEFAULT_MODULATION = OnOffEnum.Off;
        public const FreqControlEnum DEFAULT_FREQ_CONTROL = FreqControlEnum.Automatic;
        public const float DEFAULT_FREQUENCY = 10.0f;
        public const float DEFAULT_CONTROL_VOLTAGE = 1.5f;

        /// <summary>
        /// Each member's value is cast to a byte and passed as is to SetADC1Source. The other input
        /// enums work the same way for their own ADC, so the numeric codes carry meaning and cannot
        /// be renumbered freely.
        /// </summary>
        public enum MultifuncInput1Enum
        {
            [Description("LKEY_134")] VDiode = 0x00,
            [Description("LKEY_135")] CrystalDetector = 0x10,
            [Description("LKEY_197")] VProbeBipolar = 0x30
        }

        public enum MultifuncInput2Enum
        {
            [Description("LKEY_133")] Ammeter = 0x00,
            [Description("LKEY_135")] CrystalDetector = 0x10,
            [Description("LKEY_197")] VProbeBipolar = 0x30
        }

        /// <summary>
        /// Codes differ between inputs for the same source. VProbeBipolar is 0x30 on inputs 1 and
        /// 2, 0x50 here and 0x20 on input 4, and CrystalDetector is 0x00 on input 4. Each enum must
        /// stay paired with its own ADC setter.
        /// </summary>
        public enum MultifuncInput3Enum
        {
            [Description("LKEY_114")] SlottedLine = 0x40,
            [Description("LKEY_135")] CrystalDetector = 0x10,
            [Description("LKEY_197")] VProbeBipolar = 0x50
        }

        public enum MultifuncInput4Enum
        {
            [Description("LKEY_115")] PowerMeter = 0x30,
            [Description("LKEY_135")] CrystalDetector = 0x00,
            [Description("LKEY_197")] VProbeBipolar = 0x20
        }

        /// <summary>
        /// The value goes as a byte to SetADCnFilter; the default 10 kHz choice sends 0x00.
        /// </summary>
        public enum ADCFilterEnum
        {
            [Description("LKEY_143")] Lowpass_1kHz = 0x08,
            [Description("LKEY_144")] Lowpass_10kHz = 0x00
        }

        /// <summary>
        /// One bit per code (1, 2, 4). The value is sent as a byte to SetADCnGain and as an int to
        /// CallaRexModule.SetMWGain, and input 4 compares it with _40_dB.
        /// </summary>
        public enum GainEnum
        {
            [Description("LKEY_150")] _0_dB = 0x01,
            [Description("LKEY_151")] _20_dB = 0x02,
            [Description("LKEY_152")] _40_dB = 0x04
        }

        /// <summary>
        /// Each input starts on the first source listed in its enum, whose codes are 0x00, 0x00,
        /// 0x40 and 0x30 for inputs 1 to 4.
        /// </summary>
        public const MultifuncInput1Enum DEFAULT_MULTIFONCTINPUT1 = MultifuncInput1Enum.VDiode;
        public const MultifuncInput2Enum DEFAULT_MULTIFONCTINPUT2 = MultifuncInput2Enum.Ammeter;
        public const MultifuncInput3Enum DEFAULT_MULTIFONCTINPUT3 = MultifuncInput3Enum.SlottedLine;
        public const MultifuncInput4Enum DEFAULT_MULTIFONCTINPUT4 = MultifuncInput4Enum.PowerMeter;

        /// <summary>
        /// All four inputs start with the 10 kHz filter (code 0x00) and, below, _0_dB gain (code
        /// 0x01).
        /// </summary>
        public const ADCFilterEnum DEFAULT_FILTER_INPUT1 = ADCFilterEnum.Lowpass_10kHz;
        public const ADCFilterEnum DEFAULT_FILTER_INPUT2 = ADCFilterEnum.Lowpass_10kHz;
        public const ADCFilterEnum DEFAULT_FILTER_INPUT3 = ADCFilterEnum.Lowpass_10kHz;
        public const ADCFilterEnum DEFAULT_FILTER_INPUT4 = ADCFilterEnum.Lowpass_10kHz;

        public const GainEnum DEFAULT_GAIN_INPUT1 = GainEnum._0_dB;
        public const GainEnum DEFAULT_GAIN_INPUT2 = GainEnum._0_dB;
        public const GainEnum DEFAULT_GAIN_INPUT3 = GainEnum._0_dB;
        public const GainEnum DEFAULT_GAIN_INPUT4 = GainEnum._0_dB;

        public const float AUTO_FREQUENCY_MIN = 9.6f;
        public const float AUTO_FREQUENCY_MAX = 10.6f;
        public const float MANUAL_FREQUENCY_MIN = 0.0f;
        public const float MANUAL_FREQUENCY_MAX = 100.0f;

        #endregion

        /// <summary>
        /// Ids stored in each setting and matched by the switch in OnSettingsChanged; the indexer
        /// casts them to int for the base lookup. Each value must stay unique and match the id
        /// given in the constructor.
        /// </summary>
        public enum Setting
        {
            Power             =  0,
            Modulation        =  1,
            FrequencyControl  =  2,
            Frequency         =  3,
            ControlVoltage    =  4,
            AmplitudeModulation = 5,

            MultiFuncInput4   =  6,
            MultiFuncInput3   =  7,
            MultiFuncInput2   =  8,
            MultiFuncInput1   =  9,

            FilterInput4      = 10,
            FilterInput3      = 11,
            FilterInput2      = 12,
            FilterInput1      = 13,

            Ampli60dB         = 14,

            Gain4             = 15,
            Gain3             = 16,
            Gain2             = 17,
            Gain1             = 18,
        } ;

        /// <summary>
        /// Registers the settings in the "App" category. The combo settings receive an enum type,
        /// and the two float settings also get a type validator, a domain validator and a named
        /// type converter. The order of registration does not follow the Setting numbering.
        /// </summary>
        public CallaRexModuleSettings()
        {
            mSettings.Add(new LVComboBoxSetting(DEFAULT_POWER, (int) Setting.Power, "LKEY_102", "LKEY_196", "A determiner",
                typeof(OnOffEnum), new LVSettingCategory[] {new LVSettingCategory("App")}));
            mSettings.Add(new LVComboBoxSetting(DEFAULT_AMP_MODULATION, (int) Setting.AmplitudeModulation, "LKEY_106", "LKEY_110", "A determiner",
                typeof(OnOffEnum), new LVSettingCategory[] {new LVSettingCategory("App")}));
            mSettings.Add(new LVComboBoxSetting(DEFAULT_MODULATION, (int) Setting.Modulation, "LKEY_101", "LKEY_109",
                "A determiner", typeof(OnOffEnum), new LVSettingCategory[] { new LVSettingCategory("App") }));

            mSettings.Add(new LVComboBoxSetting(DEFAULT_FREQ_CONTROL, (int)Setting.FrequencyControl, "LKEY_103", "LKEY_110", "A determiner",
                typeof(FreqControlEnum), new LVSettingCategory[] { new LVSettingCategory("App") }));

            // Frequency is validated against MANUAL_FREQUENCY_MIN..MAX, 0.0 to 100.0, whatever the
            // FreqControl mode.
            mSettings.Add(new LVSetting(DEFAULT_FREQUENCY, (int)Setting.Frequency, "LKEY_104", "LKEY_110", "A determiner",
                typeof(float), new LVSettingCategory[] { new LVSettingCategory("App") },
                new LVTypeValidater(typeof(float)), new LVDomainValidater(MANUAL_FREQUENCY_MIN, MANUAL_FREQUENCY_MAX), "RaltaLia.Inc1FloatTypeConverter, RaltaLia"));
            // The domain runs from MANUAL_FREQUENCY_MIN to DEFAULT_FREQUENCY, that is 0.0 to 10.0,
            // so a value such as 12.0 is outside it.
            mSettings.Add(new LVSetting(DEFAULT_CONTROL_VOLTAGE, (int)Setting.ControlVoltage, "LKEY_105", "LKEY_110", "A determiner",
                typeof(float), new LVSettingCategory[] { new LVSettingCategory("App") },
                new LVTypeValidater(typeof(float)), new LVDomainValidater(MANUAL_FREQUENCY_MIN, DEFAULT_FREQUENCY), "RaltaLia.Inc5CentiFloatTypeConverter, RaltaLia"));
            //
            // Multi-function inputs
            //
            mSettings.Add(new LVComboBoxSetting(DEFAULT_MULTIFONCTINPUT1, (int)Setting.MultiFuncInput1, "LKEY_139", "LKEY_111", "A determiner",
                typeof(MultifuncInput1Enum), new LVSettingCategory[] { new LVSettingCategory("App") }));
            mSettings.Add(new LVComboBoxSetting(DEFAULT_MULTIFONCTINPUT2, (int)Setting.MultiFuncInput2, "LKEY_140", "LKEY_111", "A determiner",
                typeof(MultifuncInput2Enum), new LVSettingCategory[] { new LVSettingCategory("App") }));
            mSettings.Add(new LVComboBoxSetting(DEFAULT_MULTIFONCTINPUT3, (int)Setting.MultiFuncInput3, "LKEY_141", "LKEY_111", "A determiner",
                typeof(MultifuncInput3Enum), new LVSettingCategory[] { new LVSettingCategory("App") }));
            mSettings.Add(new LVComboBoxSetting(DEFAULT_MULTIFONCTINPUT4, (int)Setting.MultiFuncInput4, "LKEY_142", "LKEY_111", "A determiner",
                typeof(MultifuncInput4Enum), new LVSettingCategory[] { new LVSettingCategory("App") }));
            //
            // ADC filters
            //
            mSettings.Add(new LVComboBoxSetting(DEFAULT_FILTER_INPUT1, (int)Setting.FilterInput1, "LKEY_139", "LKEY_138", "A determiner",
                typeof(ADCFilterEnum), new LVSettingCategory[] { new LVSettingCategory("App") }));
            mSettings.Add(new LVComboBoxSetting(DEFAULT_FILTER_INPUT2, (int)Setting.FilterInput2, "LKEY_140", "LKEY_138", "A determiner",
                typeof(ADCFilterEnum), new LVSettingCategory[] { new LVSettingCategory("App") }));
            mSettings.Add(new LVComboBoxSetting(DEFAULT_FILTER_INPUT3, (int)Setting.FilterInput3, "LKEY_141", "LKEY_138", "A determiner",
                typeof(ADCFilterEnum), new LVSettingCategory[] { new LVSettingCategory("App") }));
            mSettings.Add(new LVComboBoxSetting(DEFAULT_FILTER_INPUT4, (int)Setting.FilterInput4, "LKEY_142", "LKEY_138", "A determiner",
                typeof(ADCFilterEnum), new LVSettingCategory[] { new LVSettingCategory("App") }));
            //
            // ADC Gain
            //
            mSettings.Add(new LVComboBoxSetting(DEFAULT_GAIN_INPUT1, (int)Setting.Gain1, "LKEY_139", "LKEY_145", "A determiner",
                typeof(GainEnum), new LVSettingCategory[] { new LVSettingCategory("App") }));
            mSettings.Add(new LVComboBoxSetting(DEFAULT_GAIN_INPUT2, (int)Setting.Gain2, "LKEY_140", "LKEY_145", "A determiner",
                typeof(GainEnum), new LVSettingCategory[] { new LVSettingCategory("App") }));
            mSettings.Add(new LVComboBoxSetting(DEFAULT_GAIN_INPUT3, (int)Setting.Gain3, "LKEY_141", "LKEY_145", "A determiner",
                typeof(GainEnum), new LVSettingCategory[] { new LVSettingCategory("App") }));
            mSettings.Add(new LVComboBoxSetting(DEFAULT_GAIN_INPUT4, (int)Setting.Gain4, "LKEY_142", "LKEY_145", "A determiner",
                typeof(GainEnum), new LVSettingCategory[] { new LVSettingCategory("App") }));

            // Ampli60dB defaults to Off through a literal rather than a DEFAULT_ constant; its
            // change case re-applies Gain3.
            mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.Ampli60dB, "LKEY_195", "LKEY_145", "A determiner",
                typeof(OnOffEnum), new LVSettingCategory[] { new LVSettingCategory("App") }));
        }

        /// <summary>
        ///     Retrieve a particular setting.
        /// </summary>
        public new LVSetting this[Setting s]
        {
            // Shadows the base int indexer so callers can pass a Setting directly, converted by a
            // plain (int) cast.
            get
            {
// ReSharper disable once RedundantBaseQualifier
                return base[(int) s];
            }
        }

        /// <summary>
        /// The sender is the changed LVSetting. The module and controller are fetched on every
        /// call, so the handler acts on whichever module is current at that moment. A sender whose
        /// Id matches no case is ignored.
        /// </summary>
        protected override void OnSettingsChanged(object sender, EventArgs args)
        {
            LVModule lModule = CallaRex.GetApp().CurrentModule;
            // The controller is requested from the module's factory by interface type. Several
            // cases later cast the module to CallaRexModule, so this handler only works when the
            // current module is one.
            IMWDaiController dai = (IMWDaiController) lModule.AcqFactory.GetInstanceOf(typeof (IMWDaiController));
            switch(((LVSetting)sender).Id)
            {
                // Power updates the controller and sends the control register first, then tells
                // the module the VCO changed and mirrors the power state into it.
                case (int)Setting.Power:
                    dai.SetRFPower((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.On);
                    dai.SendCtrlReg();
                    ((CallaRexModule)lModule).VcoChanged();
                    ((CallaRexModule)lModule).SetRFPower((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.On);
                    break;
                // Both modulation switches are followed by SendCtrlReg, the same send Power uses.
                case (int)Setting.AmplitudeModulation:
                    dai.SetVcoModulation((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.On);
                    dai.SendCtrlReg();
                    break;
                case (int)Setting.Modulation:
                    dai.SetPinModulation((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.On);
                    dai.SendCtrlReg();
                    break;
                case (int)Setting.ControlVoltage:
                    // The voltage goes to the controller in every mode, but the module is notified
                    // only under Manual frequency control.
                    dai.SendVCOFreq( (float)((LVSetting)sender).Value );
                    if (((FreqControlEnum)this[Setting.FrequencyControl].Value) == FreqControlEnum.Manual)
                    {
                        ((CallaRexModule)lModule).VcoChanged();
                    }
                    break;
                case (int)Setting.Frequency:
                    // Frequency reaches the module only under Automatic control; under Manual this
                    // case does nothing and ControlVoltage drives the VCO.
                    if (((FreqControlEnum)this[Setting.FrequencyControl].Value) == FreqControlEnum.Automatic)
                    {
                        ((CallaRexModule)lModule).SetVCO((float)((LVSetting)sender).Value);
                    }
                    break;
                case (int)Setting.MultiFuncInput1:
                    // The boxed enum value is unboxed to int and narrowed to byte; every input
                    // code fits (the largest is 0x50). For example,
                    // MultifuncInput1Enum.CrystalDetector sends 0x10 to SetADC1Source before
                    // SendADC1Command.
                    dai.SetADC1Source((byte)(int)((LVSetting)sender).Value);
                    dai.SendADC1Command();
                    break;
                case (int)Setting.MultiFuncInput2:
                    dai.SetADC2Source((byte)(int)((LVSetting)sender).Value);
                    dai.SendADC2Command();
                    break;
                case (int)Setting.MultiFuncInput3:
                    dai.SetADC3Source((byte)(int)((LVSetting)sender).Value);
                    dai.SendADC3Command();
                    break;
                case (int)Setting.MultiFuncInput4:
                    dai.SetADC4Source((byte)(int)((LVSetting)sender).Value);
                    dai.SendADC4Command();
                    break;
                case (int)Setting.FilterInput1:
                    // Source, filter and gain changes for one input all end with that input's
                    // SendADCnCommand.
                    dai.SetADC1Filter((byte)(int)((LVSetting)sender).Value);
                    dai.SendADC1Command();
                    break;
                case (int)Setting.FilterInput2:
                    dai.SetADC2Filter((byte)(int)((LVSetting)sender).Value);
                    dai.SendADC2Command();
                    break;
                case (int)Setting.FilterInput3:
                    dai.SetADC3Filter((byte)(int)((LVSetting)sender).Value);
                    dai.SendADC3Command();
                    break;
                case (int)Setting.FilterInput4:
                    dai.SetADC4Filter((byte)(int)((LVSetting)sender).Value);
                    dai.SendADC4Command();
                    break;
                case (int)Setting.Gain1:
                    // Gain also reports the new code to the module, with the input number 1 to 4
                    // as first argument.
                    dai.SetADC1Gain((byte)(int)((LVSetting)sender).Value);
                    dai.SendADC1Command();
                    ((CallaRexModule)lModule).SetMWGain(1, (int)((LVSetting)sender).Value);
                    break;
                case (int)Setting.Gain2:
                    dai.SetADC2Gain((byte)(int)((LVSetting)sender).Value);
                    dai.SendADC2Command();
                    ((CallaRexModule)lModule).SetMWGain(2, (int)((LVSetting)sender).Value);
                    break;
                case (int)Setting.Gain3:
                    dai.SetADC3Gain((byte)(int)((LVSetting)sender).Value);
                    dai.SendADC3Command();
                    ((CallaRexModule)lModule).SetMWGain(3, (int)((LVSetting)sender).Value);
                    break;
                case (int)Setting.Gain4:
// ReSharper disable once PossibleNullReferenceException
                    dai.SetADC4Gain((byte)(int)((LVSetting)sender).Value);
                    dai.SendADC4Command();
                    // Input 4 also sets the power meter AC gain. With _40_dB (4) it is 1.0f; with
                    // _0_dB (1) or _20_dB (2) it is 0.0f.
                    if((int)((LVSetting)sender).Value == (int)GainEnum._40_dB)
                    {
                        dai.SetPowerMeterACGain(1.0f);
                    }
                    else
                    {
                        dai.SetPowerMeterACGain(0.0f);
                    }
                    ((CallaRexModule)lModule).SetMWGain(4, (int)((LVSetting)sender).Value);
                    break;
                case (int)Setting.Ampli60dB:
                    // This case sends no command of its own. The Gain3 self-assignment below goes
                    // through that setting's Value setter, and any change notification it raises
                    // re-enters the Gain3 case, which sends ADC3's gain and updates the module.
                    dai.SetAmpli60dB((OnOffEnum) ((LVSetting) sender).Value == OnOffEnum.On);
                    //this recalculates the value with the new settings
// ReSharper disable once PossibleNullReferenceException
                    this[Setting.Gain3].Value = this[Setting.Gain3].Value;

                    break;
            }
        }
    }
}
