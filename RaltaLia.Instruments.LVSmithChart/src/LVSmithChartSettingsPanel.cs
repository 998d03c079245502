using System;
using System.Reflection;
using System.Resources;

using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Instruments.LVSmithChart
{
	/// <summary>
	/// Docked panel showing the Smith chart settings (category "SmithChart") in a property grid.
	/// </summary>
	public class LVSmithChartSettingsPanel : LVSettingsPanel
	{
		/// <summary>
		/// Ids of the settings, as given by LVSmithChartModuleSettings.
		/// </summary>
		public enum Setting
		{
			RealY = 0,
			ImagY = 1,
			GammaMagn = 2,
			Angle = 3,
			TransCoef = 4,
			RealZ = 5,
			ImagZ = 6,
			SWR = 7,
			dB = 8
		}

		public LVSmithChartSettingsPanel()
		{
			this.propertyGrid.ToolbarVisible = false;
			// The graphic computes the other values from the one entered: the grid shows them.
			LVCommonSettings settings = LVSmithChart.GetApp().Module.Settings;
			foreach (int id in Enum.GetValues(typeof(Setting)))
				settings[id].SettingChanged += new EventHandler(OnSettingsChanged);
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		private void OnSettingsChanged(object sender, EventArgs e)
		{
			RefreshGrid();
		}

		protected override PropertyBag InitializePropertyGrid()
		{
			PropertyBag bag = new PropertyBag();
			ActivateSection(LVSmithChart.GetApp().Module.Settings, bag, new LVSettingCategory("SmithChart"));
			return bag;
		}
	}
}
