/*
 * Registers the power meter application's settings with the base settings collection, each under
 * the integer of a member of the nested Setting enum, and offers an indexer that reads them back
 * by that enum.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace RaltaLia.Instruments.LVPowerMeter
{
    /// <summary>
    /// Interprète les paramètres de configuration de L'Application
    /// </summary>
    public class LVPowerMeterAppSettings : LVCommonSettings 
    {

        #region Public block

        #region Construction
        public LVPowerMeterAppSettings()
            : base()
        {
            // Each entry's id argument is the int of its Setting member, the same int the indexer
            // passes to the base, so a new setting needs both an enum member and an entry here.
            mSettings.Add(new LVSetting("en", (int)Setting.Language,    typeof(string), null));
            mSettings.Add(new LVSetting("1.2", (int)Setting.Version,        typeof(string)));
            mSettings.Add(new LVSetting(2008,       (int)Setting.FromYear,    typeof(int)));
            mSettings.Add(new LVSetting(2010,   (int)Setting.ToYear,    typeof(int)));
        }

        #endregion


        #region Access Method

        #endregion

        #endregion

        #region Implementation block

        #region Utility methods

        #region Settings enumeration
        public enum Setting
        {
            Language = 0,
            Version,
            FromYear,
            ToYear,
        }
        #endregion

        #endregion

        #region Event handling
        protected override void OnSettingsChanged(object sender, System.EventArgs args)
        {
        }

        #endregion


        #region Access Method

        /// <summary>
        /// Members count up from Language = 0, so this[Setting.ToYear] reads base[3].
        /// </summary>
        public LVSetting this[ Setting s]
        {
            get{ return base[(int) s]; }
        }
        #endregion

		#endregion
	}
}
