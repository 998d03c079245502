/*
 * Fills the settings property grid from the current module's "App" settings and keeps their
 * read-only states in step with their values. The states are set once when the bag is built. After
 * that, a single change handler attached in the constructor updates them. A Generator CW setting
 * at 0 forces its gain to 0 dB and locks it, and the frequency mode chooses which of settings 3
 * and 4 is editable while the frequency form is visible. The frequency form also calls
 * SetFrequencyControlReadOnly and RefreshGrid directly.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Reflection;


using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Localization;

namespace RaltaLia.CallaRex
{
	/// <summary>
	/// CallaRexSettingsPanel.
	/// </summary>
	public class CallaRexSettingsPanel : LVSettingsPanel, ITranslatableContainer
	{
		private System.ComponentModel.IContainer components;

		// LANGUAGE MANAGEMENT
		private LVLanguagePropertyProvider  languageProvider;

		#region - Constructors ---------------
		// ---- CallaRexSettingsPanel ------
		// 
		public CallaRexSettingsPanel ()
		{
			CallaRex app = CallaRex.GetApp();

			InitializeComponent();

			// LANGUAGE MANAGEMENT: registered once InitializeComponent has created the provider.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);

			if (CallaRex.GetApp() != null)
			{
				LVCommonSettings settings = ((CallaRexModule)CallaRex.GetApp().CurrentModule).Settings;

				// The same handler is attached to each listed setting. The handler acts specially
				// only on senders whose Id is 9, 8 or 2; for all the others it just refreshes the
				// grid.
				settings[0].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[5].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[1].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[2].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[3].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[4].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[9].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[8].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[7].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[6].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[13].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[12].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[11].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[10].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[18].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[17].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[16].SettingChanged += new EventHandler(OnSettingsChanged);
				settings[15].SettingChanged += new EventHandler(OnSettingsChanged);
			}
		}
		#endregion

		public System.Resources.ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Mode 0 locks setting 3 and unlocks setting 4, and mode 1 does the reverse. Both paths
		/// also reset setting 3's range to 0 to 100. Any other mode changes nothing.
		/// </summary>
		public void SetFrequencyControlReadOnly(int mode)
		{
			LVSetting freqSetting = null;
			LVCommonSettings settings = ((CallaRexModule)CallaRex.GetApp().CurrentModule).Settings;
			if (mode == 0)
			{
				freqSetting = settings[3];
				freqSetting.Bottom = 0.0f;
				freqSetting.Up = 100.0f;
				SetSettingReadOnly(true, freqSetting.Name, freqSetting.Category);

				freqSetting = settings[4];
				SetSettingReadOnly(false, freqSetting.Name, freqSetting.Category);
			}
			else
			if (mode == 1) 
			{
				freqSetting = settings[3];
				freqSetting.Bottom = 0.0f;
				freqSetting.Up = 100.0f;
				SetSettingReadOnly(false, freqSetting.Name, freqSetting.Category);

				freqSetting = settings[4];
				SetSettingReadOnly(true, freqSetting.Name, freqSetting.Category);
			}
		}

		protected override PropertyBag InitializePropertyGrid()
		{
			// Returns null while there is no app or no current module. Otherwise it builds a fresh
			// bag from the "App" category and then applies the starting read-only states.
			if ((CallaRex.GetApp() != null) && ( CallaRex.GetApp().CurrentModule!= null ))
			{
				PropertyBag tmpPropertyBag = new PropertyBag();

				ActivateSection(((CallaRexModule)CallaRex.GetApp().CurrentModule).Settings, tmpPropertyBag, 
					new LVSettingCategory("App"));

				InitializeReadOnly(tmpPropertyBag);
			   
				return tmpPropertyBag;
			}
			return null;
		}

		/// <summary>
		/// Sets the starting states to match what OnSettingsChanged would produce. Gain setting 18
		/// follows whether setting 9 is 0, gain setting 17 follows whether setting 8 is 0, and
		/// settings 3 and 4 both get true.
		/// </summary>
		protected void InitializeReadOnly(PropertyBag bag)
		{
			LVCommonSettings settings = ((CallaRexModule)CallaRex.GetApp().CurrentModule).Settings;

			bool bValue = ((int)settings[9].Value == 0);
			LVSetting setting = settings[18];
			LVSetting.SetStateSetting(bag,bValue,setting);

			bValue = ((int)settings[8].Value == 0);
			setting = settings[17];
			LVSetting.SetStateSetting(bag,bValue,setting);

			setting = settings[4];
			LVSetting.SetStateSetting(bag,true,setting);

			setting = settings[3];
			LVSetting.SetStateSetting(bag,true,setting);
		}

		protected void OnSettingsChanged(object sender, EventArgs args)
		{
			// set the Generator Level to Gain 0 
			CallaRex app = CallaRex.GetApp();

			LVCommonSettings settings = ((CallaRexModule)CallaRex.GetApp().CurrentModule).Settings;
			LVSetting gainSetting;

			// The iCW value changed
            int setting= (((LVSetting)sender).Id);
            switch (setting)
            {
                case 9: // Generator 2 CW
				    gainSetting = settings[18];
				    if (((System.Int32)((LVSetting)sender).Value == 0))
				    {
					    settings[18].Value = CallaRexModuleSettings.GainEnum._0_dB;
					    SetSettingReadOnly(true, gainSetting.Name, gainSetting.Category);
				    }
				    else
				    {
					    SetSettingReadOnly(false, gainSetting.Name, gainSetting.Category);
				    }
				    break;

                case 8: // Generator 3 CW
				    gainSetting = settings[17];
				    if (((System.Int32)((LVSetting)sender).Value == 0))
				    {
					    settings[17].Value = CallaRexModuleSettings.GainEnum._0_dB;
					    SetSettingReadOnly(true, gainSetting.Name, gainSetting.Category);
				    }
				    else
				    {
					    SetSettingReadOnly(false, gainSetting.Name, gainSetting.Category);
				    }
				    break;

                // The split between settings 3 and 4 changes here only while the frequency form is
                // visible. While it is hidden, its closing handler has left both locked.
                case 2: // Frequency mode 0 -> 10MHz, 1 -> 1GHz
                    if (((CallaRexModuleFrm)app.MainForm).FrequencyForm.Visible)
                    {
                        this.SetFrequencyControlReadOnly((int)((LVSetting)sender).Value);
                    }
                    break;

            }
			// The refresh runs for every subscribed setting, including those with no case, so the
			// grid shows any value just written, such as the forced 0 dB gain.
			RefreshGrid();
		}

		/// <summary>
		/// Keeps the main form's view-menu check mark in step with whether this panel is hidden.
		/// </summary>
		private void OnVisibleChanged(object sender, System.EventArgs e)
		{
			CallaRex app = CallaRex.GetApp();
			if (IsHidden) 
			{
				((CallaRexModuleFrm)app.MainForm).ViewMenuSettingsCheck = false;
			}
			else
			{
				((CallaRexModuleFrm)app.MainForm).ViewMenuSettingsCheck = true;
			}

		}

		private delegate void RefreshGridDelegate();

		#region Windows Forms Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CallaRexSettingsPanel));
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.SuspendLayout();
			// 
			// propertyGrid
			// 
			this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\CallaRex0.chm";
			// 
			// CallaRexSettingsPanel
			// 
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(200, 200);
			this.HelpFileName = "CallaRex0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "html/Settings Panel.htm");
			this.HelpKeyword = "html/Settings Panel.htm";
			this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\CallaRex0.chm";
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CallaRexSettingsPanel";
			this.mHelpProvider.SetShowHelp(this, true);
			this.TabText = "Settings";
			this.Text = "Settings";
			this.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
			this.ResumeLayout(false);

		}

		#endregion


	} // ---- CallaRexSettingsPanel --------------
}
