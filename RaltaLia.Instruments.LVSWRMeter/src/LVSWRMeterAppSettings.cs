/*
 * Holds the SWR meter program's four settings with their defaults. Each setting is added with its
 * Setting value as its id, and the indexer passes that value to the base indexer as an int. A new
 * setting therefore needs both an enum member and a matching Add here.
 */
using System;

namespace RaltaLia.Instruments.LVSWRMeter
{
    /// <summary>
    /// Settings of the SWR meter program: language, and version and years for the About box.
    /// </summary>
    public class LVSWRMeterAppSettings : LVCommonSettings
    {
        public LVSWRMeterAppSettings()
            : base()
        {
            mSettings.Add(new LVSetting("en", (int)Setting.Language, typeof(string), null));
            mSettings.Add(new LVSetting("1.0", (int)Setting.Version, typeof(string)));
            mSettings.Add(new LVSetting(-1, (int)Setting.FromYear, typeof(int)));
            mSettings.Add(new LVSetting(2010, (int)Setting.ToYear, typeof(int)));
        }

        public enum Setting
        {
            Language = 0,
            Version,
            FromYear,
            ToYear,
        }

        /// <summary>
        /// This override takes no action when a setting changes.
        /// </summary>
        protected override void OnSettingsChanged(object sender, System.EventArgs args)
        {
        }

        public LVSetting this[Setting s]
        {
            get { return base[(int)s]; }
        }
    }
}
