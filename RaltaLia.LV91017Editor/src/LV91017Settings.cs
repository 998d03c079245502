/*
 * Holds the editor's settings and their defaults, each keyed by a Setting value cast to int. The
 * constructor registers one LVSetting per key. The typed indexer maps a Setting back to the base
 * integer indexer. When the Language setting changes, it is applied to localization and saved to
 * file.
 */
using RaltaLia;
using System;

namespace RaltaLia.LV91017Editor
{
    /// <summary>
    /// This class define every application settings for this example.
    /// </summary>
    public class LV91017Settings : LVCommonSettings
    {

        #region Enum(s)

        /// <summary>
        /// Available Setting.
        /// </summary>
        public enum Setting
        {
            StartAddress,
            /// <summary>
            /// Application COM port number setting.
            /// </summary>
            ComNumber,
            ComNameList,
            BaudRate,
            Language,
            Version,
            FromYear,
            ToYear
        }

        /// <summary>
        /// Each member's value equals its bit rate, so a cast yields the number, e.g. (int)Baud9600
        /// is 9600.
        /// </summary>
        public enum BaudRate
        {
            Baud150 = 150,
            Baud300 = 300,
            Baud600 = 600,
            Baud1200 = 1200,
            Baud1800 = 1800,
            Baud2400 = 2400,
            Baud3600 = 3600,
            Baud4800 = 4800,
            Baud7200 = 7200,
            Baud9600 = 9600,
            Baud19200 = 19200,
        }

        #endregion



        public LV91017Settings()
        {
            // Language is the only setting given a category, a string-type validator and a Tag;
            // its default is "en".
            mSettings.Add(new LVSetting("en", (int)Setting.Language, null, null, null, typeof(string), new LVSettingCategory[] { new LVSettingCategory("App") },null, new IValidater[] { new LVTypeValidater(typeof(string)) }) { Tag = typeof(Setting) });
            mSettings.Add(new LVSetting("04000", (int)Setting.StartAddress, typeof(string)));
            mSettings.Add(new LVSetting("COM1", (int)Setting.ComNumber, typeof(string)));
            mSettings.Add(new LVSetting(new string[1] { "COM1" }, (int)Setting.ComNameList, typeof(string[])));
            mSettings.Add(new LVSetting(BaudRate.Baud19200, (int)Setting.BaudRate, typeof(BaudRate)));
            mSettings.Add(new LVSetting(1.1f, (int)Setting.Version, typeof(Single)));
            // FromYear defaults to -1, and ToYear to the current year at the moment the settings
            // object is built.
            mSettings.Add(new LVSetting(-1, (int)Setting.FromYear, typeof(int)));
            mSettings.Add(new LVSetting(DateTime.Now.Year, (int)Setting.ToYear, typeof(int)));

        }


        /// <summary>
        /// Indexer to ease accessing specific setting.
        /// </summary>
        public new LVSetting this[Setting s]
        {
            // Passes the enum's integer value, which matches the Id each setting was registered
            // with in the constructor.
            get { return base[(int)s]; }
        }


        protected override void OnSettingsChanged(object sender, EventArgs args)
        {
            // Only a Language change is handled: it is applied immediately and stored under
            // "LV91017Editor", the key Main reads at startup; all other settings fall through with
            // no action.
            switch ((Setting)((LVSetting)sender).Id)
            {
                case Setting.Language:
                    Localization.LVLanguage.SetLanguage((string)((LVSetting)sender).Value);
                    LVApp.setLanguageToFile("LV91017Editor", (string)((LVSetting)sender).Value);
                    break;
            }

        }
    }
}
