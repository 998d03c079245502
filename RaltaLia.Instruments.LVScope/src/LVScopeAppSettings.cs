using System;

using RaltaLia;

namespace RaltaLia.Instruments.LVScope
{
	/// <summary>
	/// Settings of the oscilloscope program: language, and version and year for the About box.
	/// </summary>
	public class LVScopeAppSettings : LVCommonSettings
	{
		public const int SETTING_LANGUAGE = 0;
		public const int SETTING_APP_VERSION = 1;
		public const int SETTING_APP_YEAR = 2;

		public LVScopeAppSettings()
			: base()
		{
			mSettings.Add(new LVSetting("en", SETTING_LANGUAGE, typeof(string)));
			mSettings.Add(new LVSetting("1.0", SETTING_APP_VERSION, typeof(string)));
			mSettings.Add(new LVSetting(2000, SETTING_APP_YEAR, typeof(int)));
		}
	}
}
