/*
 * Registers two float settings in the inherited mSettings collection, each keyed by an int taken
 * from the Setting enum and placed in the "DataTable" category with no persistors or validators.
 * The indexer turns an enum value back into that int and passes it to the base indexer.
 */
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.IO;
using RaltaLia.Instruments.LVDataTable.Resources.Translation;

namespace RaltaLia.Instruments.LVDataTable
{
	public class LVDataTableModuleSettings : LVCommonSettings
	{
		public enum Setting
		{
			/// <summary>
			/// The int values 0 and 1 are the ids passed to each LVSetting below, so reordering
			/// these members changes which setting each id names.
			/// </summary>
			Conductance,
			Susceptance,
		}

		public LVDataTableModuleSettings () : base ()
		{
			mSettings.Add (new LVSetting (0, 
				(int)LVDataTableModuleSettings.Setting.Conductance,
				"LKEY_1",
				"LKEY_9",
				"A determiner",
                typeof(float),
				new LVSettingCategory[] {new LVSettingCategory ("DataTable")}, 
				(IPersistor[])null, 
				(IValidater[])null)); 

			mSettings.Add (new LVSetting (0, 
				(int)LVDataTableModuleSettings.Setting.Susceptance,
				"LKEY_8",
				"LKEY_12",
				"A determiner",
                typeof(float),
				new LVSettingCategory[] {new LVSettingCategory ("DataTable")},
				(IPersistor[])null, 
				(IValidater[])null)); 
		}

		public LVSetting this[LVDataTableModuleSettings.Setting s]
		{
			get
			{
				return base[(int)s];
			}
		}
	}
}
