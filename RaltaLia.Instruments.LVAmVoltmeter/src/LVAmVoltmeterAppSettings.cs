using System;

namespace RaltaLia.Instruments.LVAmVoltmeter
{
	/// <summary>
	/// Settings of the ammeter/voltmeter program: language, and the version and copyright years
	/// its about box shows.
	/// </summary>
	public class LVAmVoltmeterAppSettings : LVCommonSettings
	{
		public LVAmVoltmeterAppSettings()
			: base()
		{
			mSettings.Add(new LVSetting("en", (int)Setting.Language, typeof(string), null));
			mSettings.Add(new LVSetting("1.2", (int)Setting.Version, typeof(string)));
			mSettings.Add(new LVSetting(2008, (int)Setting.FromYear, typeof(int)));
			mSettings.Add(new LVSetting(2010, (int)Setting.ToYear, typeof(int)));
		}

		/// <summary>
		/// Date is the build year, the last year of the copyright.
		/// </summary>
		public enum Setting
		{
			Language = 0,
			Version,
			FromYear,
			ToYear,
			Date = ToYear
		}

		public LVSetting this[Setting s]
		{
			get { return base[(int)s]; }
		}
	}
}
