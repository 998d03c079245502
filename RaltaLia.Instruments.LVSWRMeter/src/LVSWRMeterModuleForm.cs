/*
 * Runs the SWR meter module window inside a host application's window, with a menu, a tool strip,
 * a status bar and a docked display form. Menu and toolbar ids go through one command switch,
 * which mostly writes module settings; the Mode and Gain SettingChanged events then reach both
 * this form and the display form, which refresh checks, status text and units. On load, Initialize
 * fetches the shared application object, may show a modal start dialog, docks the display, starts
 * a 100 ms timer that asks the module for filter output, and forces linear mode. Readings come
 * back through UpdateDisplay, which moves to the UI thread and sets the value text, colour and
 * bar. The swrMeter field stays null until Initialize runs from OnLoad, so anything that reads
 * swrMeter.Module needs the form to be loaded first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using System.Resources;

using RaltaLia;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Instruments.LVSWRMeter.Resources.Translation;
using RaltaLia.Instruments.LVSWRMeter.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.LVSWRMeter
{
	/// <summary>
	/// Module window that also answers translation requests: Translate sets the global language,
	/// and OnTranslate fills in texts that the designer's translation IDs do not cover.
	/// </summary>
	public class LVSWRMeterModuleForm : LVModuleForm, ITranslatableContainer
	{
		/// <summary>
		/// Designer container that holds the image list, the id and language providers and the
		/// timer created in the constructor.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList tbBtnImageList;
		protected RaltaLia.Windows.Forms.LVIdPropertyProvider idProvider;		
		private RaltaLia.Windows.Forms.LVModuleMenu mainMenu;
		private System.Windows.Forms.MenuItem fileMenuItem;
		private System.Windows.Forms.MenuItem viewMenuItem;
		private System.Windows.Forms.MenuItem helpMenuItem;
		private System.Windows.Forms.MenuItem mMenuItemLogoZallevia;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;		
		protected RaltaLia.Windows.Forms.LVStatusBar statusBar;		
		private System.Windows.Forms.MenuItem closeMenuItem;
		private System.Windows.Forms.MenuItem statusbarMenuItem;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem contentsMenuItem;
		/// <summary>
		/// Created in the constructor rather than by the designer, and docked into dockPanel only
		/// during Initialize.
		/// </summary>
		protected LVSWRMeterDisplayForm swrMeterDisplayForm;
		private System.Windows.Forms.StatusBarPanel statusBarPanel;
		protected RaltaLia.Windows.Forms.LVAboutForm aboutForm;
		private System.Windows.Forms.MenuItem linMenuItem;
		private System.Windows.Forms.MenuItem logMenuItem;
        /// <summary>
        /// Shared application object, assigned in Initialize; until then every method that reads
        /// swrMeter.Module would hit a null reference.
        /// </summary>
        LVSWRMeter swrMeter;
		private RaltaLia.Windows.Forms.LVToolStrip lvToolStrip;
        private System.Windows.Forms.ToolStripButton tsBtnMax;
        private System.Windows.Forms.ToolStripButton tsBtnLog;
        private DockPanel dockPanel;
        private System.Windows.Forms.MenuItem optionsMenuItem;
        private System.Windows.Forms.MenuItem optionsMenuSetReference;
        private System.Windows.Forms.MenuItem optionsMenuResetOptions;
        /// <summary>
        /// Ticks every 100 ms once Initialize starts it, so no samples are requested before the
        /// display is docked.
        /// </summary>
        private System.Windows.Forms.Timer timer;

        /// <summary>
        /// Builds the window owned by the host window hParent, with its display form, about box
        /// and the timer that asks the box for the SWR filter output on each tick.
        /// </summary>
        public LVSWRMeterModuleForm(IntPtr hParent)
        {
            // Must run first, because the next lines use languageProvider and mainMenu, which it
            // creates.
            InitializeComponent();

            // Keys the shared table by this form instance; Hashtable.Add throws on a duplicate
            // key, so each form registers only once, here.
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
            mainMenu.EnableItemEvents();
            // Calls the base version directly, so the override below, which needs the application
            // object, is not run yet; it runs later from OnLoad.
            base.Initialize();
            // Reading Handle creates the window handle if needed, then makes hParent the owner
            // window; releaseParent undoes this by writing zero.
            Win32.SetWindowLong(Handle, Win32.GWW_HWNDPARENT, hParent);

            swrMeterDisplayForm = new LVSWRMeterDisplayForm();
            aboutForm = new LVAboutForm();
            // Passing components puts the timer in the same container as the designer's
            // components.
            timer = new System.Windows.Forms.Timer(components);
            timer.Interval = 100;
            timer.Tick += new EventHandler(OnTick);
        }
//--------------------------------------------------------------------------------------	
// Public Methods
//--------------------------------------------------------------------------------------	
        /// <summary>
        /// Reset Setting
        /// </summary>
        public void ResetSettings()
        {
            //set the value of the setting to default
            swrMeter.Module.Settings[(int)LVSWRMeterSettings.Setting.Mode].Value = LVSWRMeterSettings.Mode.Lin;
        }
        /// <summary>
        /// Get the setting for the table name setting.
        /// </summary>
        /// <param name="instrument">Id in the Table</param>
        /// <param name="instrumentName"> Instrument name</param>
        /// <param name="setting">An array of Serialized Settings</param>
        public void GetTableSetting(ref string instrument,
                    ref string instrumentName,
                    ref ArrayList setting)
        {
            LVCommonSettings set = swrMeter.Module.Settings;
            // Uses the runtime type name of the application object, the same name GetTableData
            // uses, so setting and data records line up.
            instrument = swrMeter.GetType().Name;
            LVRecordSetting setSerial;
            // The linear record carries an empty unit field; the logarithmic one carries the same
            // unit text that GetUnits returns for log mode.
            if (((LVSWRMeterSettings.Mode)set[(int)LVSWRMeterSettings.Setting.Mode].Value) == LVSWRMeterSettings.Mode.Lin)
            {
                setSerial = new LVRecordSetting(instrument, Strings.LKEY_59,"","");
            }
            else
            {
                setSerial = new LVRecordSetting(instrument, Strings.LKEY_59,Strings.LKEY_60,"");
            }
            // Title text key, also used as the window caption's translation ID.
            instrumentName = Strings.LKEY_24;
            // The caller's list is emptied first and always ends up holding exactly one record.
            setting.Clear();
            setting.Add(setSerial);
        }

        /// <summary>
        /// Get the data for the table name setting.
        /// </summary>
        /// <param name="data">An array of Serialized Data</param>
        public void GetTableData(ref ArrayList data)
        {
            // DisplayValue is the formatted "0.00" string, converted back with the current
            // culture, so the table gets the two-decimal rounded value, not the raw reading.
            LVRecordData dataSerial = new LVRecordData(swrMeter.GetType().Name, Strings.LKEY_59, Convert.ToSingle(DisplayForm.DisplayValue));
            // As with settings, the list always ends up holding exactly one record.
            data.Clear();
            data.Add(dataSerial);
        }
        /// <summary>
        /// Exposes the display form so its formatted value can be read back, as GetTableData does.
        /// </summary>
        public LVSWRMeterDisplayForm DisplayForm
        {
            get { return swrMeterDisplayForm; }
        }
        /// <summary>
        /// The colour and bar follow the signal power in percent, while the text shows the meter
        /// value; the two arguments can disagree in scale.
        /// </summary>
        public void UpdateDisplay(float swrMeterValue, float swrSignalPower)
        {
            // Readings arrive on the acquisition thread; the controls are drawn on the form's.
            if (InvokeRequired)
            {
                // Posts the call to the UI thread without blocking the caller; the re-entered call
                // then takes the normal path below.
                BeginInvoke(new Action<float, float>(UpdateDisplay), swrMeterValue, swrSignalPower);
                return;
            }
            // Two decimals with current-culture rounding: a reading of 1.456 shows as "1.46".
            string displayFormat = "0.00";
            
            // Turn LED Red if the swr meter value is over 95 %
            // or LED Cyan if the swr meter value is under 9 %
            SelectDisplayColor(swrSignalPower, 9.0f, 95.0f);

            //Set displayed meter value to two decimal places.
            SetTextValue(swrMeterValue.ToString(displayFormat));
            // The bar takes the power percentage, not the meter value, in step with the colour
            // chosen above.
            SetProgressBar(swrSignalPower);
        }
        /// <summary>
        /// Unknown modes only write a trace and return an empty unit string.
        /// </summary>
        public string GetUnits()
        {
            string inUnits = "";
            // GetMode returns Lin when there is no module, so this still yields ":1" in that case.
            switch (GetMode())
            {
                case LVSWRMeterSettings.Mode.Lin:
                    // Linear readings are shown as a ratio, so "1.50" reads as 1.50:1.
                    inUnits = ":1";
                    break;
                case LVSWRMeterSettings.Mode.Log:
                    inUnits = Strings.LKEY_60;
                    break;
                default:
                    Trace.Write("Error displaying the units");
                    break;
            }
            return inUnits;
        }
        /// <summary>
        /// Does nothing when the module is null, leaving the previous status text.
        /// </summary>
        public void SetStatusBarText()
        {
            // Needs Initialize to have set swrMeter; it is called from OnLoad after Initialize and
            // from the Mode change handler.
            LVSWRMeterModule module = swrMeter.Module;
            if (module != null)
            {
                // Only Log sets text; every other mode value clears the panel.
                if ((LVSWRMeterSettings.Mode)(module.Settings[(int)LVSWRMeterSettings.Setting.Mode].Value) ==
                    LVSWRMeterSettings.Mode.Log)
                {
                    statusBarPanel.Text = LVLanguage.GetText("LKEY_38", Assembly.GetExecutingAssembly());
                }
                else
                {
                    // Clears the log-mode text when switching back to linear.
                    statusBarPanel.Text ="";
                }
            }
        }		
		public void Translate(string language)
		{
			// Only sets the global language; the texts this form sets itself are updated in
			// OnTranslate.
			LVLanguage.SetLanguage(language);			
		}
        public override void OnTranslate(object sender, EventArgs e)
        {
            // Base translation runs first; the about box and tool strip tooltips follow because
            // the designer gives those buttons no translation ID.
            base.OnTranslate(sender, e);
            TranslateAboutDialog();

            tsBtnLog.ToolTipText = LVLanguage.GetText("LKEY_50", Assembly.GetExecutingAssembly());
            tsBtnMax.ToolTipText = LVLanguage.GetText("LKEY_51", Assembly.GetExecutingAssembly());    
        }              
        /// <summary>
        /// Clears the owner window handle so this form no longer stays tied to its parent window.
        /// </summary>
        public void releaseParent()
        {
            
            // Writes a zero owner, reversing the owner set in the constructor.
            Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, IntPtr.Zero);
        }
        public ResourceManager GetRessMgr()
        {             
            // Resource manager of this assembly, the same one the LKEY lookups in this file use.
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }
        public void InitEventPropertyGrid()
        {
            // Each call adds handlers again, so calling this twice would run every handler twice
            // per change.
            LVCommonSettings settings = swrMeter.Module.Settings;
            settings[(int)LVSWRMeterSettings.Setting.Mode].SettingChanged += new EventHandler(OnSettingsChanged);
            // The display form listens to the same Mode and Gain changes so it can adapt its own
            // output.
            settings[(int)LVSWRMeterSettings.Setting.Mode].SettingChanged += new EventHandler(swrMeterDisplayForm.OnSettingsChanged);
            settings[(int)LVSWRMeterSettings.Setting.Gain].SettingChanged += new EventHandler(OnSettingsChanged);
            settings[(int)LVSWRMeterSettings.Setting.Gain].SettingChanged += new EventHandler(swrMeterDisplayForm.OnSettingsChanged);
        }
        /// <summary>
        /// Only port 3 accepts a gain, and only the values 1, 2 or 4; anything else is ignored
        /// without error, leaving the previous gain in place.
        /// </summary>
        public void SetMWGain(int port, int gain)
        {
            // Fetched before the checks; for example SetMWGain(3, 2) stores 2, while SetMWGain(2,
            // 4) or SetMWGain(3, 3) changes nothing.
            LVSWRMeterModule module = swrMeter.Module;

            if (port == 3)
            {
                if (gain == 1 ||
                    gain == 2 ||
                    gain == 4)
                {
                    module.Settings[(int)LVSWRMeterSettings.Setting.Gain].Value = gain;
                }
            }
        }
//--------------------------------------------------------------------------------------	
// Protected Methods
//--------------------------------------------------------------------------------------
        /// <summary>
        /// Initialize the form
        /// </summary>
        protected override void Initialize()
        {
            // Stored in the field that ResetSettings, GetTableSetting, SetStatusBarText, the
            // reference command and OnTick read.
            swrMeter = LVSWRMeter.GetApp();            
            RaltaLia.AcqInterfaces.IFactory acqFactory = swrMeter.Module.AcqFactory;
                       
            // The start dialog is modal, so the display and timer wait until it is closed. It is
            // shown only while FirstStart is true; the reset-options command sets it back to true
            // for the next start.
            if ((bool)swrMeter.Module.Settings[(int)LVSWRMeterSettings.Setting.ShowWarning].Value == true)
            {
                LVSWRMeterStartForm startForm = new LVSWRMeterStartForm();
                startForm.ShowDialog();
            }

            //Display
            swrMeterDisplayForm.Show(dockPanel,DockState.Document);
            // Runs after Show, once the display form is placed in the dock panel.
            swrMeterDisplayForm.Initialize();
            swrMeterDisplayForm.Activate();
            //Start timer
            timer.Start();
            
            // Draws a zero reading before the first timer sample arrives; a power of 0 is below
            // the 9 % threshold, so the display starts cyan.
            UpdateDisplay(0, 0);

            //Init Property
            InitEventPropertyGrid();
            
            // Initialize always forces the mode back to linear, so the mode never survives a
            // restart; this also fires the Mode SettingChanged handlers subscribed just above,
            // which keep the toolbar, menu checks, status bar and units in step.
            ResetSettings();
        }
        /// <summary>
        /// Checks are refreshed from the stored setting each time the View menu opens, so they are
        /// right even if the mode was changed elsewhere.
        /// </summary>
        protected override void OnMenuPopUp(object sender, EventArgs e)
        {
            // The event args must be LVModuleMenuEventArgs; any other type makes this cast throw.
            string itemId = ((LVModuleMenuEventArgs)e).Id;
            // Reads the mode through GetApp on every popup instead of caching it.
            LVSWRMeterSettings.Mode mode = (LVSWRMeterSettings.Mode)LVSWRMeter.GetApp().Module.Settings[(int)LVSWRMeterSettings.Setting.Mode].Value;

            // Only the View menu has checks to refresh; popups of other menus are ignored.
            if (itemId == "View")
            {
                if (mode == LVSWRMeterSettings.Mode.Lin)
                {
                    linMenuItem.Checked = true;
                    logMenuItem.Checked = false;
                }
                else
                {
                    linMenuItem.Checked = false;
                    logMenuItem.Checked = true;
                }
                // View.Statusbar toggles visibility but never sets Checked, so the check is synced
                // here from the real state.
                statusbarMenuItem.Checked = statusBar.Visible;
            }
        }
		protected override void OnMenuItemClick(object sender, EventArgs e)
		{			
			// Menu clicks and toolbar buttons share ProcessCommand, so both paths behave alike.
			string id = ((LVModuleMenuEventArgs)e).Id;
			ProcessCommand(id);
        }
        /// <summary>
        /// Subscribed for both Mode and MWGain, but only a Mode change updates anything here;
        /// MWGain changes are ignored by this form.
        /// </summary>
        protected void OnSettingsChanged(object sender, EventArgs e)
        {
            LVSWRMeterModule module = LVSWRMeter.GetApp().Module;
            RaltaLia.AcqInterfaces.IFactory acqFactory = module.AcqFactory;
            LVCommonSettings settings = module.Settings;
            
            // sender must be the LVSetting that raised the event; its Id selects the case.
            int setid = ((LVSetting)sender).Id;
            if (setid == (int)LVSWRMeterSettings.Setting.Mode)
            {
                SetStatusBarText();
               
                // Any mode other than Lin is treated as logarithmic for the toolbar and menu
                // checks.
                if ((LVSWRMeterSettings.Mode)((LVSetting)sender).Value == LVSWRMeterSettings.Mode.Lin)
                {
                    // Setting Checked here keeps the toolbar in step when the mode is changed from
                    // the menu; after a toolbar click it already matches.
                    tsBtnLog.Checked   = false;
                    linMenuItem.Checked = true;
                    logMenuItem.Checked = false;
                }
                else
                {
                    tsBtnLog.Checked   = true;
                    linMenuItem.Checked = false;
                    logMenuItem.Checked = true;
                }
                
                // Units are refreshed after the controls, so the reading's suffix follows the new
                // mode.
                LVSWRMeter.GetApp().ChangeUnits();
            }
        }
        protected void SetTextValue(string swrMeterValue)
        {
            // This string is what GetTableData later converts back to a number.
            swrMeterDisplayForm.DisplayValue = swrMeterValue;
        }
        /// <summary>
        /// With no module, the mode falls back to linear so units and display still resolve.
        /// </summary>
        protected LVSWRMeterSettings.Mode GetMode()
        {
            LVSWRMeterModule module = LVSWRMeter.GetApp().Module;

			if (module != null)
			{
                // Casts the stored object to the Mode enum; the setting must hold a Mode value.
                return (LVSWRMeterSettings.Mode)module.Settings[(int)LVSWRMeterSettings.Setting.Mode].Value;
			}
			return LVSWRMeterSettings.Mode.Lin;
        }
        /// <summary>
        /// Called from OnTranslate and OnLoad; it quietly returns until both the about form and the
        /// application exist.
        /// </summary>
        protected void TranslateAboutDialog()
        {
            // Both the constructor-created about form and the application object are needed for
            // the lines below.
            if (aboutForm == null || LVSWRMeter.GetApp() == null)
            {
                return;
            }

            aboutForm.Title = LVLanguage.GetText("LKEY_23", Assembly.GetExecutingAssembly());
            aboutForm.SoftName = LVLanguage.GetText("LKEY_24", Assembly.GetExecutingAssembly());
            
            LVSWRMeterAppSettings settings = (LVSWRMeterAppSettings)LVSWRMeter.GetApp().Settings;
            // The Version setting must hold a string or this cast throws.
            aboutForm.Version = (string)settings[LVSWRMeterAppSettings.Setting.Version].Value;

            int fromYear = (int)settings[LVSWRMeterAppSettings.Setting.FromYear].Value;
            int toYear = (int)settings[LVSWRMeterAppSettings.Setting.ToYear].Value;

            // A negative start year means a single-year notice; otherwise both years are shown
            // separated by a comma.
            if (fromYear < 0)
            {
                // For example, a start year of -1 shows only the end year; any start of zero or
                // more gives "start, end".
                aboutForm.Year = toYear.ToString();
            }
            else
            {
                aboutForm.Year = fromYear + ", " + toYear;   
            }
        }
//--------------------------------------------------------------------------------------	
// Private Methods
//--------------------------------------------------------------------------------------
        private void ProcessCommand(string id)
        {
            RaltaLia.AcqInterfaces.IFactory acqFactory = LVSWRMeter.GetApp().Module.AcqFactory;
            // Fetched up front for the mode and ShowWarning cases below.
            LVCommonSettings settings = LVSWRMeter.GetApp().Module.Settings;

            switch (id)
            {
                case "File.Close":
                    Close();
                    break;
                case "View.Statusbar":
                    // Toggles only the visibility; the menu check catches up at the next View
                    // popup.
                    if (this.statusBar.Visible)
                    {
                        this.statusBar.Hide();
                    }
                    else
                    {
                        this.statusBar.Show();
                    }
                    break;
                case "View.Linear":
                    // Only writes the setting; the toolbar, menu checks, status text and units are
                    // refreshed in OnSettingsChanged for Mode changes.
                    settings[(int)LVSWRMeterSettings.Setting.Mode].Value = LVSWRMeterSettings.Mode.Lin;
                    break;
                case "View.Logarithmic":
                    settings[(int)LVSWRMeterSettings.Setting.Mode].Value = LVSWRMeterSettings.Mode.Log;
                    break;
                case "Options.SetReference":
                    // Uses the swrMeter field, unlike the lookups above, which go through GetApp.
                    swrMeter.Module.SetRefLevel();
                    break;
                // Only flags the start dialog for the next Initialize; no current setting is
                // changed.
                case "Options.ResetOptions":
                    // The question uses text key LKEY_58 with the module title as caption; a No
                    // answer leaves everything unchanged.
                    if (MessageBox.Show(Strings.LKEY_58, Strings.LKEY_24, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        settings[(int)LVSWRMeterSettings.Setting.ShowWarning].Value = true;
                    }
                    break;
                case "Help.Contents":
                    // Opens the help file from the HelpNamespace path set in the designer.
                    Help.ShowHelp(this, mHelpProvider.HelpNamespace);
                    break;
                case "Help.About":
                    // Modal; its title, name, version and years come from TranslateAboutDialog.
                    aboutForm.ShowDialog();
                    break;
                case "RaltaLia.HomePage":
                    // Opens the home page through the application object's browser helper.
                    LVSWRMeter.GetApp().OpenBrowser("http://www.instrument-vendor.example");
                    break;
                case "RaltaLia.TechSupport":
                    // Opens a mail client addressed to support with empty subject and body.
                    LVSWRMeter.GetApp().OpenEmailClient("services@instrument-vendor.example", null, null, "", "");
                    break;
                // Unknown ids, including the logo item's, only produce a trace line.
                default:
                    // Trace text kept as is; no message box is shown for an unknown id.
                    Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
                    break;
            }
        }
        /// <summary>
        /// tsBtnLog has CheckOnClick set, so Checked already holds the new state when Click fires;
        /// checked means switch to logarithmic.
        /// </summary>
        private void OnToolstripButtonClick(object sender, EventArgs e)
        {
            // sender is ToolstripButton
            string id = (string)((ToolStripButton)sender).Tag;
            // Only the log button carries "View.Log"; the reference button's tag
            // "Options.SetReference" goes through unchanged below.
            if (id == "View.Log")
            {
                if (tsBtnLog.Checked)
                {
                    ProcessCommand("View.Logarithmic");
                }
                else
                {
                    ProcessCommand("View.Linear");
                }
            }
            else
            {
                // Tag must be a string id; the cast from object fails for any other type.
                ProcessCommand(id);
            }
        }
        
        /// <summary>
        /// Translation of the about box and the status text run after Initialize, because both read
        /// settings obtained there.
        /// </summary>
        private void OnLoad(object sender, System.EventArgs e)
        {   
            // Initialize runs on Load rather than in the constructor, so the window and its owner
            // exist before any start dialog or docking.
            Initialize();
            TranslateAboutDialog();
            SetStatusBarText();
        }
        /// <summary>
        /// Focus moves back to the parent before the window closes, so that window becomes active
        /// instead of some other one.
        /// </summary>
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Force the focus to the parent window
            int hWnd = LVSWRMeter.GetApp().GetWndParent().ToInt32();
            // Activation and focus go to the application's parent window taken from GetWndParent,
            // not the hParent passed to the constructor.
            Win32.SetActiveWindow(hWnd);
            Win32.SetFocus(hWnd);
        }
        private void OnTick(object sender, System.EventArgs e)
        {
            // Only asks the module for new output; nothing is returned here, and the display
            // changes only when UpdateDisplay is called.
            swrMeter.Module.AskSWRFilterOut(); 
        }
        /// <summary>
        /// Bounds are strict: a value of exactly 95 stays green and exactly 9 stays green; only
        /// above supValue is red and only below infValue is cyan.
        /// </summary>
        private void SelectDisplayColor(Single value, Single infValue, Single supValue)
        {
            // With bounds 9 and 95: a power of 96 gives red, 5 gives cyan, and 50 gives lime text
            // with a green bar.
            if (value > supValue)
            {
                swrMeterDisplayForm.TextColor = Color.Red;
                swrMeterDisplayForm.BarColor = Color.Red;
            }
            else if (value < infValue)
            {
                swrMeterDisplayForm.TextColor = Color.Cyan;
                swrMeterDisplayForm.BarColor = Color.Cyan;
            }
            else
            {
                swrMeterDisplayForm.TextColor = Color.Lime;
                swrMeterDisplayForm.BarColor = Color.Green;
            }
        }
        private void SetProgressBar(float value)
        {
            // Passes the power percentage through unchanged; any limits are up to the display
            // form.
            swrMeterDisplayForm.ProgressBarValue = value;
        }
        
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVSWRMeterModuleForm));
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
            this.tbBtnImageList = new System.Windows.Forms.ImageList(this.components);
            this.idProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
            this.fileMenuItem = new System.Windows.Forms.MenuItem();
            this.closeMenuItem = new System.Windows.Forms.MenuItem();
            this.viewMenuItem = new System.Windows.Forms.MenuItem();
            this.statusbarMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.linMenuItem = new System.Windows.Forms.MenuItem();
            this.logMenuItem = new System.Windows.Forms.MenuItem();
            this.helpMenuItem = new System.Windows.Forms.MenuItem();
            this.contentsMenuItem = new System.Windows.Forms.MenuItem();
            this.mMenuItemLogoZallevia = new System.Windows.Forms.MenuItem();
            this.optionsMenuSetReference = new System.Windows.Forms.MenuItem();
            this.optionsMenuItem = new System.Windows.Forms.MenuItem();
            this.optionsMenuResetOptions = new System.Windows.Forms.MenuItem();
            this.mainMenu = new RaltaLia.Windows.Forms.LVModuleMenu();
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.statusBar = new RaltaLia.Windows.Forms.LVStatusBar();
            this.statusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.lvToolStrip = new RaltaLia.Windows.Forms.LVToolStrip();
            this.tsBtnMax = new System.Windows.Forms.ToolStripButton();
            this.tsBtnLog = new System.Windows.Forms.ToolStripButton();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel)).BeginInit();
            this.lvToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\\\Zallevia Didactic\\\\Helps\\\\ SWRMeterMW0.chm";
            // 
            // tbBtnImageList
            // 
            this.tbBtnImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tbBtnImageList.ImageStream")));
            this.tbBtnImageList.TransparentColor = System.Drawing.Color.Magenta;
            this.tbBtnImageList.Images.SetKeyName(0, "max.bmp");
            this.tbBtnImageList.Images.SetKeyName(1, "log.bmp");
            this.tbBtnImageList.Images.SetKeyName(2, "offset.bmp");
            // 
            // fileMenuItem
            // 
            this.idProvider.SetId(this.fileMenuItem, "File");
            this.fileMenuItem.Index = 0;
            this.fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.closeMenuItem});
            this.fileMenuItem.Text = "&File";
            this.languageProvider.SetTranslationID(this.fileMenuItem, "LKEY_25");
            // 
            // closeMenuItem
            // 
            this.idProvider.SetId(this.closeMenuItem, "File.Close");
            this.closeMenuItem.Index = 0;
            this.closeMenuItem.Text = "&Close";
            this.languageProvider.SetTranslationID(this.closeMenuItem, "LKEY_28");
            // 
            // viewMenuItem
            // 
            this.idProvider.SetId(this.viewMenuItem, "View");
            this.viewMenuItem.Index = 1;
            this.viewMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.statusbarMenuItem,
            this.menuItem2,
            this.linMenuItem,
            this.logMenuItem});
            this.viewMenuItem.Text = "&View";
            this.languageProvider.SetTranslationID(this.viewMenuItem, "LKEY_26");
            // 
            // statusbarMenuItem
            // 
            this.statusbarMenuItem.Checked = true;
            this.idProvider.SetId(this.statusbarMenuItem, "View.Statusbar");
            this.statusbarMenuItem.Index = 0;
            this.statusbarMenuItem.Text = "Status &Bar";
            this.languageProvider.SetTranslationID(this.statusbarMenuItem, "LKEY_30");
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "-";
            // 
            // linMenuItem
            // 
            this.linMenuItem.Checked = true;
            this.idProvider.SetId(this.linMenuItem, "View.Linear");
            this.linMenuItem.Index = 2;
            this.linMenuItem.RadioCheck = true;
            this.linMenuItem.Text = "Linear";
            this.languageProvider.SetTranslationID(this.linMenuItem, "LKEY_48");
            // 
            // logMenuItem
            // 
            this.idProvider.SetId(this.logMenuItem, "View.Logarithmic");
            this.logMenuItem.Index = 3;
            this.logMenuItem.RadioCheck = true;
            this.logMenuItem.Text = "Logarithmic";
            this.languageProvider.SetTranslationID(this.logMenuItem, "LKEY_49");
            // 
            // helpMenuItem
            // 
            this.idProvider.SetId(this.helpMenuItem, "Help");
            this.helpMenuItem.Index = 3;
            this.helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.contentsMenuItem});
            this.helpMenuItem.Text = "&Help";
            this.languageProvider.SetTranslationID(this.helpMenuItem, "LKEY_27");
            // 
            // contentsMenuItem
            // 
            this.idProvider.SetId(this.contentsMenuItem, "Help.Contents");
            this.contentsMenuItem.Index = 0;
            this.contentsMenuItem.Text = "&Contents and Index...";
            this.languageProvider.SetTranslationID(this.contentsMenuItem, "LKEY_33");            
            // 
            // mMenuItemLogoZallevia
            // 
            this.idProvider.SetId(this.mMenuItemLogoZallevia, "LogoZallevia");
            this.mMenuItemLogoZallevia.Index = 4;
            this.mMenuItemLogoZallevia.OwnerDraw = true;
            this.mMenuItemLogoZallevia.Text = "A";
            // 
            // optionsMenuSetReference
            // 
            this.idProvider.SetId(this.optionsMenuSetReference, "Options.SetReference");
            this.optionsMenuSetReference.Index = 0;
            this.optionsMenuSetReference.Text = "&Set Reference";
            this.languageProvider.SetTranslationID(this.optionsMenuSetReference, "LKEY_55"); 
            // 
            // optionsMenuItem
            // 
            this.idProvider.SetId(this.optionsMenuItem, "Options");
            this.optionsMenuItem.Index = 2;
            this.optionsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.optionsMenuSetReference,
            this.optionsMenuResetOptions});
            this.optionsMenuItem.Text = "&Options";
            this.languageProvider.SetTranslationID(this.optionsMenuItem, "LKEY_56");
            // 
            // optionsMenuResetOptions
            // 
            this.idProvider.SetId(this.optionsMenuResetOptions, "Options.ResetOptions");
            this.optionsMenuResetOptions.Index = 1;
            this.optionsMenuResetOptions.Text = "&Reset Options...";
            this.languageProvider.SetTranslationID(this.optionsMenuResetOptions, "LKEY_57"); 
            // 
            // mainMenu
            // 
            this.mainMenu.IdProvider = this.idProvider;
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileMenuItem,
            this.viewMenuItem,
            this.optionsMenuItem,
            this.helpMenuItem,
            this.mMenuItemLogoZallevia});
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 248);
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel});
            this.statusBar.ShowPanels = true;
            this.statusBar.Size = new System.Drawing.Size(494, 22);
            this.statusBar.SizingGrip = false;
            this.statusBar.TabIndex = 2;
            // 
            // statusBarPanel
            // 
            this.statusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarPanel.Name = "statusBarPanel";
            this.statusBarPanel.Width = 494;
            // 
            // lvToolStrip
            // 
            this.lvToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.lvToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnMax,
            this.tsBtnLog});
            this.lvToolStrip.Location = new System.Drawing.Point(0, 0);
            this.lvToolStrip.Name = "lvToolStrip";
            this.lvToolStrip.Size = new System.Drawing.Size(494, 25);
            this.lvToolStrip.TabIndex = 4;
            this.lvToolStrip.Text = "lvToolStrip1";
            // 
            // tsBtnMax
            // 
            this.tsBtnMax.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnMax.Image = global::RaltaLia.Instruments.LVSWRMeter.Properties.Resources.max;
            this.tsBtnMax.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnMax.Name = "tsBtnMax";
            this.tsBtnMax.Size = new System.Drawing.Size(23, 22);
            this.tsBtnMax.Tag = "Options.SetReference";
            this.tsBtnMax.Text = "Set Reference";
            this.tsBtnMax.Click += new System.EventHandler(this.OnToolstripButtonClick);
            // 
            // tsBtnLog
            // 
            this.tsBtnLog.CheckOnClick = true;
            this.tsBtnLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnLog.Image = global::RaltaLia.Instruments.LVSWRMeter.Properties.Resources.Log;
            this.tsBtnLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnLog.Name = "tsBtnLog";
            this.tsBtnLog.Size = new System.Drawing.Size(23, 22);
            this.tsBtnLog.Tag = "View.Log";
            this.tsBtnLog.Text = "toolStripButton1";
            this.tsBtnLog.Click += new System.EventHandler(this.OnToolstripButtonClick);
            // 
            // dockPanel
            // 
            this.dockPanel.ActiveAutoHideContent = null;
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanel.DockTabStatusDocument = false;
            this.dockPanel.DockTabStatusToolWindow = false;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.dockPanel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.dockPanel.Location = new System.Drawing.Point(0, 25);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(494, 223);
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
            this.dockPanel.TabIndex = 6;
            // 
            // LVSWRMeterModuleForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(494, 270);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.lvToolStrip);
            this.Controls.Add(this.statusBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpFileName = "SWRMeterMW0.chm";
            this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\\\Zallevia Didactic\\\\Helps\\\\ SWRMeterMW0.chm";
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MaximizeBox = false;
            this.Menu = this.mainMenu;
            this.Name = "LVSWRMeterModuleForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "SWR Meter";
            this.languageProvider.SetTranslationID(this, "LKEY_24");
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel)).EndInit();
            this.lvToolStrip.ResumeLayout(false);
            this.lvToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
	}
}
