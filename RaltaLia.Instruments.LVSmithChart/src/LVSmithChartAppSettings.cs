using System;


namespace RaltaLia.Instruments.LVSmithChart
{
	/// <summary>
	/// Summary description for LVSmithChartAppSettings.
	/// </summary>
	public class LVSmithChartAppSettings : LVCommonSettings
	{
		/// <summary>
		/// Enumeration of all settings
		/// </summary>
		public enum Setting
		{
			/// <summary>
			/// Each value is the id given to LVSetting in the constructor and passed to the base
			/// indexer, so the values and the ids must stay matched.
			/// </summary>
			Language = 0,
			Version = 1,
			FromYear = 2,
			ToYear = 3
		};

		/// <summary>
		/// Constructor
		/// </summary>
		public LVSmithChartAppSettings () : base ()
		{
			
			// string language
			mSettings.Add (new LVSetting ("en", (int) Setting.Language, typeof (string), null));
			// string version
			mSettings.Add (new LVSetting ("1.2", (int) Setting.Version, typeof (string)));
			// int fromYear
			mSettings.Add (new LVSetting (2008, (int) Setting.FromYear, typeof (int)));
			// int toYear
			mSettings.Add (new LVSetting (2010, (int) Setting.ToYear, typeof (int)));
		}

		/// <summary>
		/// Indexer function for easy access to a setting
		/// </summary>
		public new LVSetting this [LVSmithChartAppSettings.Setting s]
		{
			get
			{	// Get the indexer from the base class
				// Converts the enum to the integer id that the base indexer takes.
				return base [(int)s];
			}
		}

		/// <summary>
		/// Show or compute parameters depending on current settings
		/// </summary>
		protected override void OnSettingsChanged(object sender, System.EventArgs args)
		{
		}
	}
}
