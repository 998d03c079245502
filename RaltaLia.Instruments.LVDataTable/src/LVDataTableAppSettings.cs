using System;

namespace RaltaLia.Instruments.LVDataTable
{
	/// <summary>
	/// Settings of the data table program: its language and what the About box shows.
	/// </summary>
	public class LVDataTableAppSettings : LVCommonSettings
	{
		public enum Setting
		{
			Language = 0,
			Version = 1,
			FromYear = 2,
			ToYear = 3
		};

		public LVDataTableAppSettings() : base()
		{
			// string language
			mSettings.Add(new LVSetting("en", (int)Setting.Language, typeof(string), null));
			// string version
			mSettings.Add(new LVSetting("1.2", (int)Setting.Version, typeof(string)));
			// int fromYear
			mSettings.Add(new LVSetting(2008, (int)Setting.FromYear, typeof(int)));
			// int toYear
			mSettings.Add(new LVSetting(2010, (int)Setting.ToYear, typeof(int)));
		}

		public new LVSetting this[LVDataTableAppSettings.Setting s]
		{
			get { return base[(int)s]; }
		}
	}
}
