/*
 * Registers four instrument settings (mode, gain, center frequency and a warning flag) in the
 * inherited mSettings collection during construction. Each setting is keyed by its Setting enum
 * member cast to int. The typed indexer uses that same cast to read entries through the base
 * indexer.
 */
using System;
using RaltaLia;
using RaltaLia.Acq;

namespace RaltaLia.Instruments.LVSWRMeter
{
    public class LVSWRMeterSettings : LVCommonSettings
    {
        public const Mode DEFAULT_MODE = Mode.Lin;
        public const Single DEFAULT_CFREQ = 1000F;

        public LVSWRMeterSettings() : base()
        {
            mSettings.Add(new LVSetting(Mode.Lin, (int)Setting.Mode, typeof(Mode)));
            // Gain starts at _0dB, whose underlying value is 1, so 0 is not a member of Gain.
            mSettings.Add(new LVSetting(LVSWRMeterSettings.Gain._0dB, (int)Setting.Gain, typeof(LVSWRMeterSettings.Gain)));
            mSettings.Add(new LVSetting(DEFAULT_CFREQ, (int)Setting.CenterFrequency, typeof(Single)));
            // The warning flag is the only setting given a Tag, which holds the Setting enum type.
            LVSetting setting = new LVSetting(true, (int)Setting.ShowWarning, typeof(Boolean));
            setting.Tag = typeof(LVSWRMeterSettings.Setting);
            mSettings.Add(setting);
        }

        public enum Mode : int
        {
            [System.ComponentModel.Description("LKEY_13")]
            Lin,
            [System.ComponentModel.Description("LKEY_14")]
            Log
        }
        public enum Gain : int
        {
            _0dB = 1,
            _20dB = 2,
            _40dB = 4
        }
        public enum Setting
        {
            Mode,
            Gain,
            CenterFrequency,
            ShowWarning
        }

        /// <summary>
        /// This indexer is read-only and has no setter.
        /// </summary>
        public LVSetting this[LVSWRMeterSettings.Setting s]
        {
            get { return base[(int)s]; }
        }
    }
};
