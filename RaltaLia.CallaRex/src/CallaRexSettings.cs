#region

using System;
using System.Diagnostics;
using System.Reflection;
using System.Xml.XPath;
using RaltaLia.Localization;

#endregion

namespace RaltaLia.CallaRex
{
    /// <summary>
    ///     CallaRex settings manager. Load and save settings and provide default values.
    /// </summary>
    public class CallaRexSettings : LVCommonSettings
    {
        #region Settings enumeration

        /// <summary>
        /// The values follow declaration order: Connected 0, Language 1, Version 2, FromYear 3,
        /// ToYear 4.
        /// </summary>
        public enum Setting
        {
            Connected = 0,
            Language
            , Version
            , FromYear
            , ToYear
        } ;

        #endregion

        /// <summary>
        ///     Initializes the default settings.
        /// </summary>
        public CallaRexSettings()
        {
            // The "en" default matches the fallback the options form writes when no language is
            // saved.
            LVSetting langSetting = new LVSetting("en", (int)Setting.Language, null, null, null, typeof(string),
                new LVSettingCategory[] { new LVSettingCategory("App") }, new LVTypeValidater(typeof(string)));
            langSetting.Tag = typeof(Setting);
            mSettings.Add(langSetting);
            mSettings.Add(new LVSetting(false, (int)Setting.Connected, typeof(bool)));

            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            // The product build part is counted as days from the start of 2000. For example, a
            // build part of 366 gives ToYear 2001.
            DateTime CompileDateTime = (new DateTime(2000, 1, 1)).AddDays(myFileVersionInfo.ProductBuildPart);

            mSettings.Add(new LVSetting(myFileVersionInfo.ProductVersion, (int)Setting.Version, typeof(string)));

            mSettings.Add(new LVSetting(2008, (int)Setting.FromYear, typeof(int)));
            mSettings.Add(new LVSetting(CompileDateTime.Year, (int)Setting.ToYear, typeof(int)));
        }

        /// <summary>
        ///     Retrieve a particular setting.
        /// </summary>
        public new LVSetting this[Setting s]
        {
            get
            {
// ReSharper disable once RedundantBaseQualifier
                return base[(int) s];
            }
        }

        protected override void OnSettingsChanged(object sender, EventArgs args)
        {
            // Only Language reacts to changes. It switches the UI language and saves it under
            // CALLAREX so the options form reads it at the next start.
            if(((LVSetting)sender).Id == (int)Setting.Language)
            {
                LVLanguage.SetLanguage((string)((LVSetting)sender).Value);
                LVApp.setLanguageToFile("CALLAREX", (string)((LVSetting)sender).Value);
            }
        }
    }
}
