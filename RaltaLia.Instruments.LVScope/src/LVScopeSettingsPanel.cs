using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Instruments.LVScope
{
	/// <summary>
	/// Docked panel showing the oscilloscope's settings (category "Scope") in a property grid.
	/// </summary>
	public class LVScopeSettingsPanel : LVSettingsPanel, ITranslatableContainer
	{
		public LVScopeSettingsPanel()
		{
			propertyGrid.ToolbarVisible = false;
			Width = 230;
		}

		/// <summary>
		/// Builds the grid again once the scale setting of a channel (0 or 1) was replaced by one
		/// of another list; the grid is rebuilt on the panel's thread.
		/// </summary>
		public void InitializeScaleSettings(int channelIndex)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(RecreateGrid));
				return;
			}
			RecreateGrid();
		}

		/// <summary>
		/// Shows the current settings, with their current lists.
		/// </summary>
		public void RecreateGrid()
		{
			propertyGrid.SelectedObject = InitializePropertyGrid();
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		protected override PropertyBag InitializePropertyGrid()
		{
			PropertyBag bag = new PropertyBag();
			LVCommonSettings settings = LVScope.GetApp().Module.Settings;
			// Mono's grid leaves out a setting named as its own group (the time base): a space
			// tells them apart.
			foreach (LVSetting setting in settings[new LVSettingCategory("Scope")])
				if (setting.Name == setting.Category)
					setting.NameAdd = " ";
			ActivateSection(settings, bag, new LVSettingCategory("Scope"));
			return bag;
		}
	}
}
