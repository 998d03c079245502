/*
 * Builds and runs the module's main window: a menu, a toolbar, a status bar and a dock panel that
 * holds the settings panel. Menu clicks arrive as string IDs and toolbar clicks as button tags.
 * Both either start an instrument through the current module of the running CallaRex application
 * or open an owned form (options, about, frequency meter). The constructor runs
 * InitializeComponent, registers the language provider, runs Initialize, which writes the module
 * defaults through ResetSystem, and only then creates the owned forms. Closing the window clears
 * the application's MainForm and disposes both the form and the application.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using System.Resources;
using System.IO;

using RaltaLia.Localization;
using RaltaLia.Acq;
using RaltaLia.CallaRex.Acq;
using RaltaLia.SoftwareUpdaterClient;
using RaltaLia.Glob;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;

using WeifenLuo.WinFormsUI;

#endregion

namespace RaltaLia.CallaRex
{
    /// <summary>
    /// Holds the settings panel and the options, about and frequency forms as fields. They are
    /// created in the constructor after Initialize, so they are null during Initialize, and Dispose
    /// releases the three forms.
    /// </summary>
    public class CallaRexModuleFrm : LVModuleForm
    {
        #region Attributes

		/// <summary>
		/// Created once and reused for every Tools.Options click, so its combo box is reloaded
		/// before each ShowDialog.
		/// </summary>
		protected CallaRexOptionsForm optionsForm;
		/// <summary>
		/// Holds the translation keys attached to menu items in InitializeComponent. The
		/// constructor registers it with LVLanguage under this form.
		/// </summary>
		private LVLanguagePropertyProvider languageProvider;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Attaches the string IDs, such as "File.Exit", that OnMenuItemClick switches on. mainMenu
		/// is given this provider in InitializeComponent.
		/// </summary>
		private LVIdPropertyProvider idProvider;
		private LVToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton powerMeterButton;
		private System.Windows.Forms.ToolStripButton swrMeterButton;
		private System.Windows.Forms.ToolStripButton amVoltmeterButton;
		private System.Windows.Forms.ToolStripButton dataTableButton;
		private System.Windows.Forms.ToolStripButton smithChartButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private LVStatusBar statusBar;
		/// <summary>
		/// The single spring-sized panel of the status bar. SetStatusBarText replaces its text
		/// according to the connection mode.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel statusBarPanelMode;
		private LVModuleMenu mainMenu;
		private System.Windows.Forms.MenuItem fileMenu;
		private System.Windows.Forms.MenuItem viewMenu;
		private System.Windows.Forms.MenuItem instrumentsMenu;
		private System.Windows.Forms.MenuItem toolsMenu;
		private System.Windows.Forms.MenuItem helpMenu;
		private System.Windows.Forms.MenuItem fileMenuRestoreDefaultSet;
		private System.Windows.Forms.MenuItem fileMenuExit;
		private System.Windows.Forms.MenuItem viewMenuSettings;
		private System.Windows.Forms.MenuItem viewMenuStatusBar;
		private System.Windows.Forms.MenuItem instrumentsMenuPowermeter;
		private System.Windows.Forms.MenuItem instrumentsMenuSWRmeter;
		private System.Windows.Forms.MenuItem instrumentsMenuAmVoltmeter;
		private System.Windows.Forms.MenuItem toolsMenuOptions;
		private System.Windows.Forms.MenuItem HelpMenuContents;
		private System.Windows.Forms.MenuItem HelpMenuAbout;
		private System.Windows.Forms.MenuItem mLogoZallevia;
		private System.Windows.Forms.MenuItem HelpMenuHomePage;
		private System.Windows.Forms.MenuItem HelpMenuTechSupport;
		/// <summary>
		/// Fills the client area between the toolbar and the status bar. OnLoad docks the settings
		/// panel on its right side.
		/// </summary>
		private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
		private System.Windows.Forms.MenuItem toolsMenuDataTable;
		private System.Windows.Forms.MenuItem toolsMenuSmithChart;
		private System.Windows.Forms.MenuItem menuItem3;

		protected LVAboutMWForm aboutForm;
		private System.Windows.Forms.MenuItem instrumentsMenuScope;
		private System.Windows.Forms.ToolStripButton scopeButton;
		private System.Windows.Forms.ToolStripButton frequencyButton;
		/// <summary>
		/// Stays null until the end of the constructor. ShowFrequencyMeter checks for that before
		/// using it.
		/// </summary>
		private CallaRexFreqForm frequencyForm;
		private System.Windows.Forms.MenuItem instrumentsMenuFrequency;

		/// <summary>
		/// Has the same parameterless void signature as ShowConnectionLostMessage, so that method
		/// can be passed to Invoke.
		/// </summary>
		private delegate void ShowConnectionErrorMsgThreadSafe ();
		private System.Windows.Forms.MenuItem HelpMenuCheckForUpdate;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem2;

		/// <summary>
		/// Stays null until the constructor creates it after Initialize. OnLoad and the
		/// View.Settings toggle both dereference it.
		/// </summary>
		protected CallaRexSettingsPanel settingsPanel;

		#endregion

		#region Methods

        public CallaRexModuleFrm ()
		{
			// Must run first, because it creates languageProvider and mainMenu, which the next
			// lines use.
			InitializeComponent ();

			// Registers this form's language provider, keyed by the form, so the localization
			// layer can find the translation IDs set in InitializeComponent.
			LVLanguage.LanguagePropertyProviderHashtable.Add (this, languageProvider);

			this.mainMenu.EnableItemEvents ();
			
			// Runs before the settings panel and the about, options and frequency forms below
			// exist, so nothing reached from Initialize may use those fields.
			Initialize ();

			// These forms are created only after Initialize has run. TranslateAboutDialog and
			// ShowFrequencyMeter test for null to cover calls made before this point.
			settingsPanel = new CallaRexSettingsPanel();
			aboutForm = new LVAboutMWForm();
			optionsForm = new CallaRexOptionsForm();
			frequencyForm = new CallaRexFreqForm();

			// Force the settings form to translate itself
			base.SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// The type comes from Type.GetType in the menu and toolbar handlers, so it can be null
        /// when the instrument's assembly cannot be loaded. It is passed on to the module
        /// unchanged.
        /// </summary>
        public void StartInstrument ( Type instrument )
        {
            // Cursor.Current lasts only until the application processes messages again, so the
            // wait cursor covers the instrument start-up and is not reset here.
            setWaitCursor();
            CallaRex app = (CallaRex)LVApp.GetApp(typeof(CallaRex));
            LVModule module = (LVModule)app.CurrentModule;
            module.StartInstrument(instrument);
        }

        /// <summary>
        /// Returns the translation resource manager for this assembly, the same assembly that the
        /// LVLanguage.GetText calls in this class read their keys from.
        /// </summary>
        public ResourceManager GetRessMgr()
        {
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }

        public void setWaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor; 
        }

        /// <summary>
        /// Restores the trainer defaults. Instrument and communication settings are reset first,
        /// and then each generator, input and ADC value below is written, so these values are the
        /// ones that stay in effect.
        /// </summary>
        public virtual void ResetSystem()
        {
            // The settings belong to the current module and are cast to CallaRexModuleSettings.
            // The cast throws InvalidCastException if the current module's settings are of another
            // type.
            CallaRex app = (CallaRex)LVApp.GetApp(typeof(CallaRex));
            LVModule module = (LVModule)app.CurrentModule;
            CallaRexModuleSettings settings = (CallaRexModuleSettings)module.Settings;

            // Reset the communication settings and data
            module.ResetInstrumentsSettings();
            #region Set MW Setting

            // Generator Panel
            settings[CallaRexModuleSettings.Setting.Power].Value = OnOffEnum.On;
            settings[CallaRexModuleSettings.Setting.Modulation].Value = OnOffEnum.Off;
            settings[CallaRexModuleSettings.Setting.AmplitudeModulation].Value = OnOffEnum.Off;
            settings[CallaRexModuleSettings.Setting.FrequencyControl].Value = CallaRexModuleSettings.FreqControlEnum.Automatic;
            settings[CallaRexModuleSettings.Setting.Frequency].Value = CallaRexModuleSettings.DEFAULT_FREQUENCY;
            settings[CallaRexModuleSettings.Setting.ControlVoltage].Value = CallaRexModuleSettings.DEFAULT_CONTROL_VOLTAGE;

            // Frontal panel inputs settings
            settings[CallaRexModuleSettings.Setting.MultiFuncInput1].Value = CallaRexModuleSettings.MultifuncInput1Enum.VDiode;
            settings[CallaRexModuleSettings.Setting.MultiFuncInput2].Value = CallaRexModuleSettings.MultifuncInput2Enum.Ammeter;
            settings[CallaRexModuleSettings.Setting.MultiFuncInput3].Value = CallaRexModuleSettings.MultifuncInput3Enum.SlottedLine;
            settings[CallaRexModuleSettings.Setting.MultiFuncInput4].Value = CallaRexModuleSettings.MultifuncInput4Enum.PowerMeter;

            // Acquisition ADC filters
            settings[CallaRexModuleSettings.Setting.FilterInput1].Value = CallaRexModuleSettings.ADCFilterEnum.Lowpass_10kHz;
            settings[CallaRexModuleSettings.Setting.FilterInput2].Value = CallaRexModuleSettings.ADCFilterEnum.Lowpass_10kHz;
            settings[CallaRexModuleSettings.Setting.FilterInput3].Value = CallaRexModuleSettings.ADCFilterEnum.Lowpass_10kHz;
            settings[CallaRexModuleSettings.Setting.FilterInput4].Value = CallaRexModuleSettings.ADCFilterEnum.Lowpass_10kHz;

            // All four input gains go back to 0 dB, matching the four ADC filter entries above.
            settings[CallaRexModuleSettings.Setting.Gain1].Value = CallaRexModuleSettings.GainEnum._0_dB;
            settings[CallaRexModuleSettings.Setting.Gain2].Value = CallaRexModuleSettings.GainEnum._0_dB;
            settings[CallaRexModuleSettings.Setting.Gain3].Value = CallaRexModuleSettings.GainEnum._0_dB;
            settings[CallaRexModuleSettings.Setting.Gain4].Value = CallaRexModuleSettings.GainEnum._0_dB;

            #endregion
        }

        /// <summary>
        /// Returns null if read before the constructor has finished.
        /// </summary>
        public CallaRexSettingsPanel SettingsPanel
		{
			get
			{
				return settingsPanel;
			}
		}

		public CallaRexFreqForm FrequencyForm
		{
			get
			{
				return frequencyForm;
			}
		}

        /// <summary>
        /// Reads or writes only the check mark. It neither shows nor hides the settings panel, so
        /// the caller must keep the two in step.
        /// </summary>
        public bool ViewMenuSettingsCheck
        {
            get
            {
                return this.viewMenuSettings.Checked;
                
            }
            set
            {
                this.viewMenuSettings.Checked = value;
            }
        }

        /// <summary>
        /// The toolbar buttons have no translation keys in InitializeComponent, so their tool tips
        /// are set again from the resource strings on every translation. The about box is refreshed
        /// as well.
        /// </summary>
        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            base.OnTranslate(paramSender,paramEvent);

			// Translate the about box
			TranslateAboutDialog();

			this.powerMeterButton.ToolTipText = RaltaLia.CallaRex.Resources.Translation.Strings.LKEY_115;
			this.swrMeterButton.ToolTipText = RaltaLia.CallaRex.Resources.Translation.Strings.LKEY_114;
			this.amVoltmeterButton.ToolTipText = RaltaLia.CallaRex.Resources.Translation.Strings.LKEY_119;
			this.dataTableButton.ToolTipText = RaltaLia.CallaRex.Resources.Translation.Strings.LKEY_120;
			this.smithChartButton.ToolTipText = RaltaLia.CallaRex.Resources.Translation.Strings.LKEY_122;

			this.scopeButton.ToolTipText = RaltaLia.CallaRex.Resources.Translation.Strings.LKEY_204;
			this.frequencyButton.ToolTipText = RaltaLia.CallaRex.Resources.Translation.Strings.LKEY_202;
        }

        public void SetStatusBarText(ModuleConnectionMode aConnectionMode)
        {
			// Any connection mode other than StandAlone shows the second text.
			if (aConnectionMode == ModuleConnectionMode.StandAlone)
			{
				this.statusBarPanelMode.Text = 
					LVLanguage.GetText("LKEY_153", Assembly.GetExecutingAssembly());
			}
			else
			{
				this.statusBarPanelMode.Text = 
					LVLanguage.GetText("LKEY_154", Assembly.GetExecutingAssembly());
			}
        }
        
        /// <summary>
        /// Can be called from any thread. When it runs off the UI thread it calls itself again on
        /// the UI thread through the delegate above.
        /// </summary>
        public void ShowConnectionLostMessage()
        {
            if (InvokeRequired)
            {
                // Invoke blocks until the call has run again on the UI thread. The return keeps
                // the box from being shown a second time from the worker thread.
                Invoke(new ShowConnectionErrorMsgThreadSafe(this.ShowConnectionLostMessage));
                return;
            }
            TopMostMessageBox.Show(global::RaltaLia.CallaRex.Resources.Translation.Strings.ConnectionLostMsg,
                global::RaltaLia.CallaRex.Resources.Translation.Strings.ConnectionLostTitle,
                MessageBoxButtons.OK);
        }
		#endregion

		#region Protected methods

		///<summary>
		/// Display properties initialize
		///</summary>
		protected override void Initialize() 
		{
            // The base initialization runs first so that the module's settings are in place before
            // ResetSystem writes the defaults.
            base.Initialize();
            this.ResetSystem();
		}

		///<summary>
		///Get the about box text from the settings and make sure it goes through language translation
		///</summary>
		protected void TranslateAboutDialog()
		{
			// This can be called before the about form exists or before the application object is
			// registered. It then does nothing and leaves the about box untranslated.
			if ((aboutForm == null) || (CallaRex.GetApp() == null))
			{
				return;
			}
			// The title and product name come from this assembly's translations. The version and
			// years come from the application settings below.
			aboutForm.Title = LVLanguage.GetText("LKEY_155", Assembly.GetExecutingAssembly());
			aboutForm.SoftName = LVLanguage.GetText("LKEY_156", Assembly.GetExecutingAssembly());

			CallaRexSettings appSettings = (CallaRexSettings)CallaRex.GetApp().Settings;
			// Version, FromYear and ToYear are cast directly, so the application settings must
			// hold a string and two ints for these keys.
			aboutForm.Version = (string)appSettings[CallaRexSettings.Setting.Version].Value;
			int fromYear = (int)appSettings[CallaRexSettings.Setting.FromYear].Value;
			int toYear = (int)appSettings[CallaRexSettings.Setting.ToYear].Value;
			// A negative start year means a single year is shown. For example, fromYear -1 with
			// toYear 5 gives "5", while fromYear 3 with toYear 5 gives "3, 5".
			if (fromYear < 0)
			{
				aboutForm.Year = toYear.ToString();
				return;
			}
			aboutForm.Year = fromYear.ToString() + ", " + toYear.ToString();
		}

		#endregion

        #region Dispose

		protected override void Dispose (bool disposing)
		{
			// The owned forms are disposed whatever the value of disposing. Only the designer
			// container waits for disposing == true.
			if (optionsForm != null)
            {
				optionsForm.Dispose();
            }
			if (aboutForm != null)
            {
				aboutForm.Dispose();
            }
			if (frequencyForm != null)
			{
				frequencyForm.Dispose();
			}

			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base class is disposed last, after the owned forms and the designer components
			// have been released.
			base.Dispose (disposing);
		}
        #endregion

		#region Event methods 

		/// <summary>
		/// Switches on the ID that idProvider gave each menu item in InitializeComponent. An ID is
		/// handled here only if it matches a case exactly.
		/// </summary>
		protected override void OnMenuItemClick(object sender, EventArgs e)
		{            
            string menuId = ((LVModuleMenuEventArgs)e).Id;
			try
			{
				switch (menuId)
				{
						//
						// File Menu
						//
					case "File.Exit":
						{
							// Close raises FormClosing, and its handler OnClose disposes this form
							// and the application.
							Close();
							break;
						}				
					case "File.Restore":
                        {
                            // Writes the same defaults that Initialize writes at start-up. The
                            // View check marks and panel visibility are left as they are.
                            ResetSystem();
						break;
					}

						//
						// View Menu
						//
					case "View.Settings":
						{
							// The check mark is toggled first and the panel is then made to follow
							// it. Show or Hide is called only when the panel's state differs from
							// the new check.
							viewMenuSettings.Checked = !viewMenuSettings.Checked;
							if ((viewMenuSettings.Checked) && (settingsPanel.IsHidden == true))
							{
								settingsPanel.Show();
							}
							else if (!viewMenuSettings.Checked && (settingsPanel.IsHidden == false))
							{
								settingsPanel.Hide();
							}
							break;
						}
					case "View.StatusBar":
						{
							// Same pattern as the settings panel: the check mark leads and the
							// status bar follows only when its visibility differs.
							viewMenuStatusBar.Checked = !viewMenuStatusBar.Checked;
							if ((viewMenuStatusBar.Checked) && (statusBar.Visible == false))
							{
								statusBar.Show();
							}
							else if (!viewMenuStatusBar.Checked && (statusBar.Visible == true))
							{
								statusBar.Hide();
							}
							break;
						}
						//
						// Instruments
						//
					case "Instr.PowerMeter":
						{
							// Instruments are loaded late by assembly-qualified name. Type.GetType
							// returns null when the assembly or type cannot be found. Each name
							// must stay identical to the matching toolbar case.
							StartInstrument(Type.GetType("RaltaLia.Instruments.LVPowerMeter.LVPowerMeter, LVPowerMeter"));
							break;
						}
					case "Instr.SWRMeter":
						{
							StartInstrument(Type.GetType("RaltaLia.Instruments.LVSWRMeter.LVSWRMeter, LVSWRMeter"));
							break;
						}
					case "Instr.AmVoltmeter":
						{
							StartInstrument(Type.GetType("RaltaLia.Instruments.LVAmVoltmeter.LVAmVoltmeter, LVAmVoltmeter"));
							break;
						}
					case "Instr.Scope":
						{
							StartInstrument(Type.GetType("RaltaLia.Instruments.LVScope.LVScope, LVScope"));
							break;
						}
					case "Instr.Frequency":
						{
							// The frequency meter is a form owned by this window, not an
							// instrument started through the module.
							ShowFrequencyMeter();
							break;
						}
						//
						// Tools
						//
					case "Tools.DataTable":
						{
							StartInstrument(Type.GetType("RaltaLia.Instruments.LVDataTable.LVDataTable, LVDataTable"));
							break;
						}
					case "Tools.SmithChart":
						{
							StartInstrument(Type.GetType("RaltaLia.Instruments.LVSmithChart.LVSmithChart, LVSmithChart"));
							break;
						}
					case "Tools.Options":
                        {
							// The language is written back only when the dialog closes with OK.
							// Cancel leaves the stored default language unchanged.
							CallaRex app = (CallaRex)LVApp.GetApp();
							string initialLanguage = (string)app.Settings[(int)CallaRexSettings.Setting.Language].Value;
							optionsForm.SetLanguageInCombo(initialLanguage);
							optionsForm.ShowDialog();
                            // The result is read after ShowDialog returns. The form is kept and
                            // reused across openings, so SetLanguageInCombo must run first to show
                            // the stored language each time.
                            if (optionsForm.DialogResult == DialogResult.OK)
                            {
                                app.Settings[(int)CallaRexSettings.Setting.Language].Value = optionsForm.GetLanguageInCombo();
                            }
						break;
                        }
						//
						// Help menu
						//
					case "Help.Contents":
						{
							// Opens the help file named by mHelpProvider.HelpNamespace, which
							// InitializeComponent sets.
							Help.ShowHelp(this, mHelpProvider.HelpNamespace);
							break;
						}
					case "Help.HomePage":
						{
							CallaRex.GetApp().OpenBrowser("http://www.vendor.example");
							break;
						}
					case "Help.TechSupport":
						{
							CallaRex.GetApp().OpenEmailClient("support@vendor.example", null, null, null, "");
							break;
						}
					case "Help.CheckForUpdates":
					{
						// The product name and version passed to the updater are read from this
						// assembly's file version information.
						FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
						LVSoftwareUpdater.CheckForUpdate(true,fileInfo.ProductName,fileInfo.ProductVersion);
						break;
					}
					case "Help.About":
						{
							// The same about form is reused each time. TranslateAboutDialog fills
							// in its title, name, version and years.
							this.aboutForm.ShowDialog();
							break;
						}

					default :
					{
						// Menu IDs not handled here, such as the logo item, go to the base form.
						base.OnMenuItemClick(sender, e);
						break;
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception from a menu action ends here and is shown as a plain message box,
				// so a failing action does not leave this handler.
				MessageBox.Show(ex.Message);
			}
		}

		protected override void OnMenuItemDraw(object sender, EventArgs e)
		{
			string menuId = ((LVModuleMenuDrawEventArgs)e).Id;
			base.OnMenuItemDraw(sender, e);
		}

		protected void OnMenuPopup(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Fired for every toolbar item, including the separator, whose null Tag matches no case.
		/// </summary>
		protected void OnToolbarButtonClick(object sender, ToolStripItemClickedEventArgs e)
		{
			ToolStripItem toolButton = e.ClickedItem;

			CallaRex app = (CallaRex)LVApp.GetApp();

			// The cases must match the Tag strings set on the toolbar buttons in
			// InitializeComponent. A button whose tag has no case, or a separator, is ignored.
			switch (toolButton.Tag as string)
			{
				case "PowerMeter":
					StartInstrument(Type.GetType("RaltaLia.Instruments.LVPowerMeter.LVPowerMeter, LVPowerMeter"));
					break;	
				case "SWRMeter":
					StartInstrument(Type.GetType("RaltaLia.Instruments.LVSWRMeter.LVSWRMeter, LVSWRMeter"));
					break;
				case "AmVoltmeter":
					StartInstrument(Type.GetType("RaltaLia.Instruments.LVAmVoltmeter.LVAmVoltmeter, LVAmVoltmeter"));
					break;
				case "DataTable":
					StartInstrument(Type.GetType("RaltaLia.Instruments.LVDataTable.LVDataTable, LVDataTable"));
					break;
				case "SmithChart":
					StartInstrument(Type.GetType("RaltaLia.Instruments.LVSmithChart.LVSmithChart, LVSmithChart"));
					break;
				case "Scope":
					StartInstrument(Type.GetType("RaltaLia.Instruments.LVScope.LVScope, LVScope"));
					break;
				case "Frequency":
					ShowFrequencyMeter();
					break;
			}	 
		}

		/// <summary>
		/// Wired to FormClosing in InitializeComponent.
		/// </summary>
		private void OnClose(object sender, EventArgs e)
		{
			CallaRex.GetApp().MainForm = null;
		    // MainForm is cleared before the form and the application are disposed, so nothing
		    // reaches this form through the application while it is being torn down.
		    Dispose();
            LVApp.GetApp(typeof(CallaRex)).Dispose();
		}

		private void OnLoad(object sender, EventArgs e)
		{
			// Set the default position of each panel
			settingsPanel.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float
				| WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom
				| WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft
				| WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight
				| WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop;

			// Docking into dockPanel requires settingsPanel, which exists only after the
			// constructor. Load fires later, so this call is in OnLoad rather than in
			// InitializeComponent.
			settingsPanel.Show(dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockRight);
			// The category is looked up by its translated text, so the key must be the same string
			// the settings panel uses for that category in the current language.
			settingsPanel.SelectCategory(RaltaLia.CallaRex.Resources.Translation.Strings.LKEY_138);

			// The check marks are set to match the settings panel and status bar that are visible
			// after loading. The View toggles rely on the two staying in step.
			viewMenuSettings.Checked = true;
			viewMenuStatusBar.Checked = true;
		
			// Translate the about box
			TranslateAboutDialog();
		}

		#endregion

		/// <summary>
		/// Shared by the Instr.Frequency menu item and the Frequency toolbar button. Nothing
		/// happens while frequencyForm is still null.
		/// </summary>
		private void ShowFrequencyMeter()
		{
			if (frequencyForm != null)
			{
				// The meter is shown only if its confirmation message returns OK. TopMost keeps it
				// above the maximized main window and its docked panels.
				if (frequencyForm.ShowMessage() == DialogResult.OK)
				{
					frequencyForm.Show();
					frequencyForm.TopMost = true;
					frequencyForm.BringToFront();
				}
			}
		}

        #region InitializeComponent

		/// <summary>
		/// Builds the menus, toolbar, status bar and dock panel, and wires FormClosing to OnClose
		/// and Load to OnLoad. Each menu item gets an ID through idProvider and a translation key
		/// through languageProvider. Each toolbar button gets a Tag. These strings must match the
		/// cases in OnMenuItemClick and OnToolbarButtonClick. Separator items, whose text is "-",
		/// have no ID. The last top-level item is owner-drawn and falls through to the base
		/// handler. Controls are added with the dock panel first so that it fills the space left by
		/// the toolbar and the status bar, and the form starts maximized.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
			WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CallaRexModuleFrm));
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.fileMenuRestoreDefaultSet = new System.Windows.Forms.MenuItem();
			this.fileMenuExit = new System.Windows.Forms.MenuItem();
			this.viewMenuSettings = new System.Windows.Forms.MenuItem();
			this.viewMenuStatusBar = new System.Windows.Forms.MenuItem();
			this.instrumentsMenuPowermeter = new System.Windows.Forms.MenuItem();
			this.instrumentsMenuSWRmeter = new System.Windows.Forms.MenuItem();
			this.instrumentsMenuAmVoltmeter = new System.Windows.Forms.MenuItem();
			this.toolsMenuOptions = new System.Windows.Forms.MenuItem();
			this.HelpMenuContents = new System.Windows.Forms.MenuItem();
			this.HelpMenuAbout = new System.Windows.Forms.MenuItem();
			this.fileMenu = new System.Windows.Forms.MenuItem();
			this.viewMenu = new System.Windows.Forms.MenuItem();
			this.instrumentsMenu = new System.Windows.Forms.MenuItem();
			this.instrumentsMenuScope = new System.Windows.Forms.MenuItem();
			this.instrumentsMenuFrequency = new System.Windows.Forms.MenuItem();
			this.toolsMenu = new System.Windows.Forms.MenuItem();
			this.toolsMenuDataTable = new System.Windows.Forms.MenuItem();
			this.toolsMenuSmithChart = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.helpMenu = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.HelpMenuHomePage = new System.Windows.Forms.MenuItem();
			this.HelpMenuTechSupport = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.HelpMenuCheckForUpdate = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mLogoZallevia = new System.Windows.Forms.MenuItem();
			this.idProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
			this.toolStrip = new RaltaLia.Windows.Forms.LVToolStrip();
			this.powerMeterButton = new System.Windows.Forms.ToolStripButton();
			this.swrMeterButton = new System.Windows.Forms.ToolStripButton();
			this.amVoltmeterButton = new System.Windows.Forms.ToolStripButton();
			this.scopeButton = new System.Windows.Forms.ToolStripButton();
			this.frequencyButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.dataTableButton = new System.Windows.Forms.ToolStripButton();
			this.smithChartButton = new System.Windows.Forms.ToolStripButton();
			this.statusBar = new RaltaLia.Windows.Forms.LVStatusBar();
			this.statusBarPanelMode = new System.Windows.Forms.StatusBarPanel();
			this.mainMenu = new RaltaLia.Windows.Forms.LVModuleMenu();
			this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this.toolStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMode)).BeginInit();
			this.SuspendLayout();
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = "C:\\Program Files (x86)\\Zallevia Didactic\\\\Helps\\\\CallaRex0.chm";
			// 
			// fileMenuRestoreDefaultSet
			// 
			this.idProvider.SetId(this.fileMenuRestoreDefaultSet, "File.Restore");
			this.fileMenuRestoreDefaultSet.Index = 0;
			this.fileMenuRestoreDefaultSet.Text = "Restore Default Settings";
			this.languageProvider.SetTranslationID(this.fileMenuRestoreDefaultSet, "LKEY_158");
			// 
			// fileMenuExit
			// 
			this.idProvider.SetId(this.fileMenuExit, "File.Exit");
			this.fileMenuExit.Index = 1;
			this.fileMenuExit.Text = "Exit";
			this.languageProvider.SetTranslationID(this.fileMenuExit, "LKEY_159");
			// 
			// viewMenuSettings
			// 
			this.idProvider.SetId(this.viewMenuSettings, "View.Settings");
			this.viewMenuSettings.Index = 0;
			this.viewMenuSettings.Text = "Settings";
			this.languageProvider.SetTranslationID(this.viewMenuSettings, "LKEY_161");
			// 
			// viewMenuStatusBar
			// 
			this.idProvider.SetId(this.viewMenuStatusBar, "View.StatusBar");
			this.viewMenuStatusBar.Index = 1;
			this.viewMenuStatusBar.Text = "Status Bar";
			this.languageProvider.SetTranslationID(this.viewMenuStatusBar, "LKEY_162");
			// 
			// instrumentsMenuPowermeter
			// 
			this.idProvider.SetId(this.instrumentsMenuPowermeter, "Instr.PowerMeter");
			this.instrumentsMenuPowermeter.Index = 0;
			this.instrumentsMenuPowermeter.Text = "&Power Meter";
			this.languageProvider.SetTranslationID(this.instrumentsMenuPowermeter, "LKEY_164");
			// 
			// instrumentsMenuSWRmeter
			// 
			this.idProvider.SetId(this.instrumentsMenuSWRmeter, "Instr.SWRMeter");
			this.instrumentsMenuSWRmeter.Index = 1;
			this.instrumentsMenuSWRmeter.Text = "&SWR Meter";
			this.languageProvider.SetTranslationID(this.instrumentsMenuSWRmeter, "LKEY_165");
			// 
			// instrumentsMenuAmVoltmeter
			// 
			this.idProvider.SetId(this.instrumentsMenuAmVoltmeter, "Instr.AmVoltmeter");
			this.instrumentsMenuAmVoltmeter.Index = 2;
			this.instrumentsMenuAmVoltmeter.Text = "PIN &Diode Bias";
			this.languageProvider.SetTranslationID(this.instrumentsMenuAmVoltmeter, "LKEY_167");
			// 
			// toolsMenuOptions
			// 
			this.idProvider.SetId(this.toolsMenuOptions, "Tools.Options");
			this.toolsMenuOptions.Index = 3;
			this.toolsMenuOptions.Text = "Options...";
			this.languageProvider.SetTranslationID(this.toolsMenuOptions, "LKEY_172");
			// 
			// HelpMenuContents
			// 
			this.idProvider.SetId(this.HelpMenuContents, "Help.Contents");
			this.HelpMenuContents.Index = 0;
			this.HelpMenuContents.Text = "Contents and Index";
			this.languageProvider.SetTranslationID(this.HelpMenuContents, "LKEY_174");
			// 
			// HelpMenuAbout
			// 
			this.idProvider.SetId(this.HelpMenuAbout, "Help.About");
			this.HelpMenuAbout.Index = 7;
			this.HelpMenuAbout.Text = "About CALLAREX...";
			this.languageProvider.SetTranslationID(this.HelpMenuAbout, "LKEY_175");
			// 
			// fileMenu
			// 
			this.idProvider.SetId(this.fileMenu, "File");
			this.fileMenu.Index = 0;
			this.fileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileMenuRestoreDefaultSet,
            this.fileMenuExit});
			this.fileMenu.Text = "File";
			this.languageProvider.SetTranslationID(this.fileMenu, "LKEY_157");
			// 
			// viewMenu
			// 
			this.idProvider.SetId(this.viewMenu, "View");
			this.viewMenu.Index = 1;
			this.viewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.viewMenuSettings,
            this.viewMenuStatusBar});
			this.viewMenu.Text = "View";
			this.languageProvider.SetTranslationID(this.viewMenu, "LKEY_160");
			// 
			// instrumentsMenu
			// 
			this.idProvider.SetId(this.instrumentsMenu, "Instruments");
			this.instrumentsMenu.Index = 2;
			this.instrumentsMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.instrumentsMenuPowermeter,
            this.instrumentsMenuSWRmeter,
            this.instrumentsMenuAmVoltmeter,
            this.instrumentsMenuScope,
            this.instrumentsMenuFrequency});
			this.instrumentsMenu.Text = "Instruments";
			this.languageProvider.SetTranslationID(this.instrumentsMenu, "LKEY_163");
			// 
			// instrumentsMenuScope
			// 
			this.idProvider.SetId(this.instrumentsMenuScope, "Instr.Scope");
			this.instrumentsMenuScope.Index = 3;
			this.instrumentsMenuScope.Text = "&Oscilloscope";
			this.languageProvider.SetTranslationID(this.instrumentsMenuScope, "LKEY_168");
			// 
			// instrumentsMenuFrequency
			// 
			this.idProvider.SetId(this.instrumentsMenuFrequency, "Instr.Frequency");
			this.instrumentsMenuFrequency.Index = 4;
			this.instrumentsMenuFrequency.Text = "&Frequency Meter";
			this.languageProvider.SetTranslationID(this.instrumentsMenuFrequency, "LKEY_203");
			// 
			// toolsMenu
			// 
			this.idProvider.SetId(this.toolsMenu, "Tools");
			this.toolsMenu.Index = 3;
			this.toolsMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.toolsMenuDataTable,
            this.toolsMenuSmithChart,
            this.menuItem3,
            this.toolsMenuOptions});
			this.toolsMenu.Text = "Tools";
			this.languageProvider.SetTranslationID(this.toolsMenu, "LKEY_169");
			// 
			// toolsMenuDataTable
			// 
			this.idProvider.SetId(this.toolsMenuDataTable, "Tools.DataTable");
			this.toolsMenuDataTable.Index = 0;
			this.toolsMenuDataTable.Text = "Data Table";
			this.languageProvider.SetTranslationID(this.toolsMenuDataTable, "LKEY_170");
			// 
			// toolsMenuSmithChart
			// 
			this.idProvider.SetId(this.toolsMenuSmithChart, "Tools.SmithChart");
			this.toolsMenuSmithChart.Index = 1;
			this.toolsMenuSmithChart.Text = "Smith Chart";
			this.languageProvider.SetTranslationID(this.toolsMenuSmithChart, "LKEY_206");
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "-";
			// 
			// helpMenu
			// 
			this.idProvider.SetId(this.helpMenu, "Help");
			this.helpMenu.Index = 4;
			this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.HelpMenuContents,
            this.menuItem1,
            this.HelpMenuHomePage,
            this.HelpMenuTechSupport,
            this.menuItem4,
            this.HelpMenuCheckForUpdate,
            this.menuItem2,
            this.HelpMenuAbout});
			this.helpMenu.Text = "Help";
			this.languageProvider.SetTranslationID(this.helpMenu, "LKEY_173");
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "-";
			// 
			// HelpMenuHomePage
			// 
			this.idProvider.SetId(this.HelpMenuHomePage, "Help.HomePage");
			this.HelpMenuHomePage.Index = 2;
			this.HelpMenuHomePage.Tag = "Help.HomePage";
			this.HelpMenuHomePage.Text = "Visit our Website";
			this.languageProvider.SetTranslationID(this.HelpMenuHomePage, "LKEY_178");
			// 
			// HelpMenuTechSupport
			// 
			this.idProvider.SetId(this.HelpMenuTechSupport, "Help.TechSupport");
			this.HelpMenuTechSupport.Index = 3;
			this.HelpMenuTechSupport.Tag = "Help.TechSupport";
			this.HelpMenuTechSupport.Text = "Contact Technical Support";
			this.languageProvider.SetTranslationID(this.HelpMenuTechSupport, "LKEY_179");
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 4;
			this.menuItem4.Text = "-";
			// 
			// HelpMenuCheckForUpdate
			// 
			this.idProvider.SetId(this.HelpMenuCheckForUpdate, "Help.CheckForUpdates");
			this.HelpMenuCheckForUpdate.Index = 5;
			this.HelpMenuCheckForUpdate.Text = "Check for Updates";
			this.languageProvider.SetTranslationID(this.HelpMenuCheckForUpdate, "CheckForUpdates");
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 6;
			this.menuItem2.Text = "-";
			// 
			// mLogoZallevia
			// 
			this.idProvider.SetId(this.mLogoZallevia, "LogoZallevia");
			this.mLogoZallevia.Index = 5;
			this.mLogoZallevia.OwnerDraw = true;
			this.mLogoZallevia.Text = "A";
			// 
			// toolStrip
			// 
			this.toolStrip.AllowMerge = false;
			this.toolStrip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.powerMeterButton,
            this.swrMeterButton,
            this.amVoltmeterButton,
            this.scopeButton,
            this.frequencyButton,
            this.toolStripSeparator1,
            this.dataTableButton,
            this.smithChartButton});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(735, 25);
			this.toolStrip.TabIndex = 0;
			this.toolStrip.Text = "Main Toolbar";
			this.toolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnToolbarButtonClick);
			// 
			// powerMeterButton
			// 
			this.powerMeterButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.powerMeterButton.Image = global::RaltaLia.CallaRex.Properties.Resources.powerMeter;
			this.powerMeterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.powerMeterButton.Name = "powerMeterButton";
			this.powerMeterButton.Size = new System.Drawing.Size(23, 22);
			this.powerMeterButton.Tag = "PowerMeter";
			this.powerMeterButton.Text = "Power Meter";
			// 
			// swrMeterButton
			// 
			this.swrMeterButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.swrMeterButton.Image = global::RaltaLia.CallaRex.Properties.Resources.swrMeter;
			this.swrMeterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.swrMeterButton.Name = "swrMeterButton";
			this.swrMeterButton.Size = new System.Drawing.Size(23, 22);
			this.swrMeterButton.Tag = "SWRMeter";
			this.swrMeterButton.Text = "SWR Meter";
			// 
			// amVoltmeterButton
			// 
			this.amVoltmeterButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.amVoltmeterButton.Image = global::RaltaLia.CallaRex.Properties.Resources.amVoltmeter;
			this.amVoltmeterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.amVoltmeterButton.Name = "amVoltmeterButton";
			this.amVoltmeterButton.Size = new System.Drawing.Size(23, 22);
			this.amVoltmeterButton.Tag = "AmVoltmeter";
			this.amVoltmeterButton.Text = "Pin Diode Bias Measurement";
			// 
			// scopeButton
			// 
			this.scopeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.scopeButton.Image = global::RaltaLia.CallaRex.Properties.Resources.scope;
			this.scopeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.scopeButton.Name = "scopeButton";
			this.scopeButton.Size = new System.Drawing.Size(23, 22);
			this.scopeButton.Tag = "Scope";
			this.scopeButton.Text = "Oscilloscope";
			this.scopeButton.ToolTipText = "Oscilloscope";
			// 
			// frequencyButton
			// 
			this.frequencyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.frequencyButton.Image = global::RaltaLia.CallaRex.Properties.Resources.Frequency;
			this.frequencyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.frequencyButton.Name = "frequencyButton";
			this.frequencyButton.Size = new System.Drawing.Size(23, 22);
			this.frequencyButton.Tag = "Frequency";
			this.frequencyButton.Text = "Frequency Meter";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// dataTableButton
			// 
			this.dataTableButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.dataTableButton.Image = global::RaltaLia.CallaRex.Properties.Resources.dataTable;
			this.dataTableButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.dataTableButton.Name = "dataTableButton";
			this.dataTableButton.Size = new System.Drawing.Size(23, 22);
			this.dataTableButton.Tag = "DataTable";
			this.dataTableButton.Text = "Data Table";
			// 
			// smithChartButton
			// 
			this.smithChartButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.smithChartButton.Image = global::RaltaLia.CallaRex.Properties.Resources.smithChart;
			this.smithChartButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.smithChartButton.Name = "smithChartButton";
			this.smithChartButton.Size = new System.Drawing.Size(23, 22);
			this.smithChartButton.Tag = "SmithChart";
			this.smithChartButton.Text = "Smith Chart";
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 313);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanelMode});
			this.statusBar.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(735, 22);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 1;
			// 
			// statusBarPanelMode
			// 
			this.statusBarPanelMode.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanelMode.Name = "statusBarPanelMode";
			this.statusBarPanelMode.Text = "Stand-Alone Mode";
			this.statusBarPanelMode.Width = 735;
			// 
			// mainMenu
			// 
			this.mainMenu.IdProvider = this.idProvider;
			this.mainMenu.MenuItems.AddRange(new MenuItem[]
				{
					this.fileMenu,
					this.viewMenu,
					this.instrumentsMenu,
					this.toolsMenu,
					this.helpMenu,
					this.mLogoZallevia
				});
			// 
			// dockPanel
			// 
			this.dockPanel.ActiveAutoHideContent = null;
			this.dockPanel.AutoSize = true;
			this.dockPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dockPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
			this.dockPanel.DockTabStatusDocument = false;
			this.dockPanel.DockTabStatusToolWindow = false;
			this.dockPanel.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.dockPanel.Location = new System.Drawing.Point(0, 25);
			this.dockPanel.Name = "dockPanel";
			this.dockPanel.Size = new System.Drawing.Size(735, 288);
			dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
			autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
			tabGradient1.EndColor = System.Drawing.SystemColors.Control;
			tabGradient1.StartColor = System.Drawing.SystemColors.Control;
			tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			autoHideStripSkin1.TabGradient = tabGradient1;
			dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
			tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
			dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
			dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
			dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
			tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
			dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
			tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
			tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
			tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
			dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
			tabGradient5.EndColor = System.Drawing.SystemColors.Control;
			tabGradient5.StartColor = System.Drawing.SystemColors.Control;
			tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
			dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
			tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
			tabGradient7.EndColor = System.Drawing.Color.Transparent;
			tabGradient7.StartColor = System.Drawing.Color.Transparent;
			tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
			dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
			dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
			this.dockPanel.Skin = dockPanelSkin1;
			this.dockPanel.TabIndex = 2;
			// 
			// CallaRexModuleFrm
			// 
			this.ClientSize = new System.Drawing.Size(735, 335);
			this.Controls.Add(this.dockPanel);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.toolStrip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.HelpFileName = "CallaRex0.chm";
			this.HelpNamespace = "C:\\Program Files (x86)\\Zallevia Didactic\\\\Helps\\\\CallaRex0.chm";
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Name = "CallaRexModuleFrm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CALLAREX";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClose);
			this.Load += new System.EventHandler(this.OnLoad);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMode)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
