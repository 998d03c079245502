/*
 * Hosts a power meter's window inside a parent application: a docked display form, a menu, a
 * toolbar and a status bar, all driven by the module's shared settings list. Menu and toolbar
 * actions arrive as string ids and go through ProcessCommand, which mostly writes Mode or
 * ZeroAdjustMode into the settings. Changes to Mode, Range and Gain raise SettingChanged, which
 * OnSettingsChanged and the display form both handle, keeping range, units and check marks in
 * step. UpdateDisplay turns a reading into text, a color and a bar percentage, and shows a gray
 * zero until zeroAdjusted is true. The constructor must create the display form and timer before
 * Load, since OnLoad calls Initialize, which uses both.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Instruments.LVPowerMeter.Properties;
using RaltaLia.Instruments.LVPowerMeter.Resources.Translation;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.LVPowerMeter
{
	public class LVPowerMeterModuleForm : LVModuleForm, ITranslatableContainer
	{
		/// <summary>
		/// Container the timer is created into, together with the image list and the providers.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList tbBtnImageList;
		protected LVIdPropertyProvider idProvider;
		private LVModuleMenu mainMenu;
		private System.Windows.Forms.MenuItem fileMenuItem;
		private System.Windows.Forms.MenuItem viewMenuItem;
		private System.Windows.Forms.MenuItem helpMenuItem;
		private System.Windows.Forms.MenuItem mMenuItemLogoZallevia;
		private LVLanguagePropertyProvider languageProvider;
		protected LVStatusBar statusBar;
		private System.Windows.Forms.MenuItem closeMenuItem;
		private System.Windows.Forms.MenuItem statusbarMenuItem;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem contentsMenuItem;
		private LVToolStrip lvToolStrip;
		private System.Windows.Forms.ToolStripButton tsBtnLog;
		private System.Windows.Forms.ToolStripButton tsBtnZeroAdjust;
		private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
		private System.Windows.Forms.MenuItem linMenuItem;
		private System.Windows.Forms.MenuItem logMenuItem;
		private System.Windows.Forms.StatusBarPanel statusBarPanel;
		
		// --------------------
		// I N I T I A L I Z E
		// --------------------

		protected LVPowerMeterDisplayForm powerMeterDisplayForm = null;
		protected LVAboutForm	aboutForm = null;

		// --------------
		// V A R I A B L E S
		// --------------

		private Timer		timer;
		
		// Instrument object
		protected LVPowerMeter powerMeter = null;

		/// <summary>
		/// Starts false, so UpdateDisplay shows a gray zero and an empty bar until a caller sets
		/// ZeroAdjusted to true; View.StartZeroAdjust sets it back to false.
		/// </summary>
		private bool zeroAdjusted;
		private System.Windows.Forms.MenuItem optionsMenuItem;
		private System.Windows.Forms.MenuItem zeroAdjustMenuItem;
		private System.Windows.Forms.MenuItem powerFactorMenuItem;
		/// <summary>
		/// Bit set built by GainZeroAdust from Gain values; View.StartZeroAdjust at 40 dB checks it
		/// for the 0 dB and 20 dB bits.
		/// </summary>
		private int gainZeroAdjust;

		/// <summary>
		/// Builds the window owned by the host window hParent, with its display form, about box
		/// and the timer that asks the box for a reading on each tick.
		/// </summary>
		public LVPowerMeterModuleForm(IntPtr hParent)
		{
			InitializeComponent();

			// Registered after InitializeComponent, because languageProvider does not exist before
			// that call.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
			mainMenu.EnableItemEvents();
			base.Initialize();
			// Makes hParent the owner window; releaseParent sets it back to zero.
			Win32.SetWindowLong(Handle, Win32.GWW_HWNDPARENT, hParent);

			powerMeterDisplayForm = new LVPowerMeterDisplayForm();
			aboutForm = new LVAboutForm();
			timer = new Timer(components);
			// Ticks every 100 ms, but only after Initialize starts the timer.
			timer.Interval = 100;
			timer.Tick += new EventHandler(OnTick);
		}
		
		// ------------------------------
		// E V E N T   H A N D L E R S
		// ------------------------------
		public void ResetSettings()
		{
			// Runs in Initialize after InitEventPropertyGrid, so a SettingChanged raised by this
			// assignment reaches both handlers.
			powerMeter.Module.Settings[(int)LVPowerMeterSettings.Setting.Mode].Value = LVPowerMeterSettings.Mode.Lin;
		}

		/// <summary>
		/// Clears the caller's list, which must not be null, and adds exactly one record whose unit
		/// key follows the current mode.
		/// </summary>
		public void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
		{
			LVCommonSettings appSettings = powerMeter.Module.Settings;
			instrument = powerMeter.GetType().Name;
			LVRecordSetting setup;
			if ((LVPowerMeterSettings.Mode)appSettings[(int)LVPowerMeterSettings.Setting.Mode].Value == LVPowerMeterSettings.Mode.Lin)
			{
				setup = new LVRecordSetting(instrument, Strings.LKEY_52, Strings.LKEY_53, "");
			}
			else
			{
				setup = new LVRecordSetting(instrument, Strings.LKEY_52, Strings.LKEY_54, "");
			}
			instrumentName = Strings.LKEY_24;
			setting.Clear();
			setting.Add(setup);
		}

		// Balise debut accesseurs
		public void GetTableData(ref ArrayList data)
		{
			// DisplayValue is text written by UpdateDisplay through ToString(formatStr);
			// Convert.ToSingle parses it with the current culture, matching how it was formatted.
			LVRecordData record = new LVRecordData(powerMeter.GetType().Name, Strings.LKEY_52, Convert.ToSingle(DisplayForm.DisplayValue));

			data.Clear();
			data.Add(record);
		}
		public LVPowerMeterDisplayForm DisplayForm
		{
			get
			{
				return this.powerMeterDisplayForm; 
			} // get
		}  

		/// <summary>
		/// Mirrors the toolbar button's check, which OnMenuPopUp copies to the Zero Adjust menu
		/// item.
		/// </summary>
		public bool TsBtnZeroAdjust
		{
			get
			{
				return tsBtnZeroAdjust.Checked;
			}
			set
			{
				tsBtnZeroAdjust.Checked = value;
			}
		}

		public bool ZeroAdjusted
		{
			get
			{
				return this.zeroAdjusted; 
			} // get
			set
			{
				this.zeroAdjusted = value;
			}
		}  

		public LVPowerMeter PowerMeter
		{
			get
			{
				return this.powerMeter; 
			} // get
		}  

		// Balise fin accesseurs

		// Balise debut methodes
		public void UpdateDisplay(float powerMeterValue)
		{
			// Initialization the variable
			float rangeMax	= 1;
			string formatStr = "0.00";

			// Select the frame to display
			int range = GetRange();
			switch (range)
			{
				case 5:
					rangeMax	= 0.099F;
					SelectDisplayColor(powerMeterValue, 0, rangeMax);
					formatStr = "0.000";
					break;
				case 4:
					rangeMax			= 1;
					SelectDisplayColor(powerMeterValue, 0.1F, rangeMax);
					break;				
				case 3:
					rangeMax	= 10;
					SelectDisplayColor(powerMeterValue, 1, rangeMax);
					formatStr = "0.0";
					break;
				case 2:
					// Range 2 has a negative span, -100 to -10, and rangeMax -100 then divides the
					// reading in SetProgressBar.
					rangeMax	= -100;
					SelectDisplayColor(powerMeterValue, rangeMax, -10);
					break;
				case 1:
					rangeMax	= -10;
					SelectDisplayColor(powerMeterValue, rangeMax, 0);
					break;				
				case 0:
					rangeMax	= 10;
					SelectDisplayColor(powerMeterValue, 0, rangeMax);		
					break;	
				default:
					Trace.Write("Error displaying the units");
					break;	
			}

			// Before zero adjust the reading is hidden and zero is shown in the same format, such
			// as "0.000" for range 5.
			if (zeroAdjusted)
			{
				// Display numerical value
				SetTextValue(powerMeterValue.ToString(formatStr));
			}
			else
			{
				SetTextValue((0).ToString(formatStr));
			}
			// Update the progression bar
			SetProgressBar(powerMeterValue, rangeMax);
		}

		/// <summary>
		/// Returns the unit text for the mode; an unknown mode gives an empty string and a trace
		/// line.
		/// </summary>
		public string GetUnits()
		{
			string unite = "";

			switch (GetMode())
			{
				case LVPowerMeterSettings.Mode.Lin:
					unite = Strings.LKEY_53;
				break;

				case LVPowerMeterSettings.Mode.Log:
					unite = Strings.LKEY_54;
				break;

				default:
					Trace.Write("Error displaying the units");
					break;	
			}
			return unite;
		}

		public void SetStatusBarText()
		{
			LVModule powerMeterModule = this.powerMeter.Module;
			if (powerMeterModule != null)
			{
				// Log mode shows the LKEY_38 text; any other mode clears the panel. Nothing
				// changes when the module is null.
				if ((LVPowerMeterSettings.Mode)powerMeterModule.Settings[(int)LVPowerMeterSettings.Setting.Mode].Value == LVPowerMeterSettings.Mode.Log)
					this.statusBarPanel.Text = LVLanguage.GetText("LKEY_38", Assembly.GetExecutingAssembly());
				else
					this.statusBarPanel.Text = "";
			}
		}

		public void Translate(string language)
		{
			LVLanguage.SetLanguage(language);
		}

		/// <summary>
		/// The toolbar buttons and the about box have no translation ids in InitializeComponent, so
		/// their texts are refreshed here after the base translation.
		/// </summary>
		public override void OnTranslate(object sender, EventArgs e)
		{
			base.OnTranslate(sender, e);
			TranslateAboutDialog();
			tsBtnLog.ToolTipText = LVLanguage.GetText("LKEY_11", Assembly.GetExecutingAssembly());
			tsBtnZeroAdjust.ToolTipText = LVLanguage.GetText("LKEY_46", Assembly.GetExecutingAssembly());
		}

		public void releaseParent() 
		{
			Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, IntPtr.Zero);
		}
		
		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}
		/// <summary>
		/// Attaches each of Mode, Range and Gain to this form and to the display form; a second
		/// call would attach them twice. OnSettingsChanged acts only on Mode and Gain.
		/// </summary>
		public void InitEventPropertyGrid()
		{
			LVCommonSettings appSettings = powerMeter.Module.Settings;

			appSettings[(int)LVPowerMeterSettings.Setting.Mode].SettingChanged += new EventHandler(OnSettingsChanged);
			appSettings[(int)LVPowerMeterSettings.Setting.Mode].SettingChanged += new EventHandler(this.powerMeterDisplayForm.OnSettingsChanged);

			appSettings[(int)LVPowerMeterSettings.Setting.Range].SettingChanged += new EventHandler(OnSettingsChanged);
			appSettings[(int)LVPowerMeterSettings.Setting.Range].SettingChanged += new EventHandler(this.powerMeterDisplayForm.OnSettingsChanged);

			appSettings[(int)LVPowerMeterSettings.Setting.Gain].SettingChanged += new EventHandler(OnSettingsChanged);
			appSettings[(int)LVPowerMeterSettings.Setting.Gain].SettingChanged += new EventHandler(this.powerMeterDisplayForm.OnSettingsChanged);
		}

		public void SetRFPower(bool rfPowerState)
		{
			powerMeter.Module.SetRFPower(rfPowerState);
		}

		/// <summary>
		/// Maps a gain to a range for the current mode: 0 dB to 10 mW or 10 dBm, 20 dB to 1 mW or 0
		/// dBm, 40 dB to 100 µW or -10 dBm. Any other gain leaves Range unchanged.
		/// </summary>
		public void SetRange(int gain)
		{
			LVModule powerMeterModule = this.powerMeter.Module;
			// Select the range depending on the gain
			switch (gain)
			{
				case (int)LVPowerMeterSettings.Gain._0dB:
					if (GetMode() == LVPowerMeterSettings.Mode.Lin)
						powerMeterModule.Settings[(int)LVPowerMeterSettings.Setting.Range].Value = LVPowerMeterSettings.Range._10_mW;
					else
						powerMeterModule.Settings[(int)LVPowerMeterSettings.Setting.Range].Value = LVPowerMeterSettings.Range._10_dBm;
					break;
				case (int)LVPowerMeterSettings.Gain._20dB:
					if (GetMode() == LVPowerMeterSettings.Mode.Lin)
						powerMeterModule.Settings[(int)LVPowerMeterSettings.Setting.Range].Value = LVPowerMeterSettings.Range._1_mW;
					else
						powerMeterModule.Settings[(int)LVPowerMeterSettings.Setting.Range].Value = LVPowerMeterSettings.Range._0_dBm;
					break;
				case (int)LVPowerMeterSettings.Gain._40dB:
					if (GetMode() == LVPowerMeterSettings.Mode.Lin)
						powerMeterModule.Settings[(int)LVPowerMeterSettings.Setting.Range].Value = LVPowerMeterSettings.Range._100_uW;
					else
						powerMeterModule.Settings[(int)LVPowerMeterSettings.Setting.Range].Value = LVPowerMeterSettings.Range.__10_dBm;
					break;
			}
		}

		/// <summary>
		/// Ends the adjust only while the toolbar button is still checked, so a popup click after
		/// the adjust ended does nothing.
		/// </summary>
		public void MessagePopButtonClick()
		{
			if (tsBtnZeroAdjust.Checked)
			{
				ProcessCommand("View.EndZeroAdjust");
			}
		}

		public void GainZeroAdust()
		{
			// ORs the current gain into gainZeroAdjust; bits once set are never cleared in this
			// class.
			gainZeroAdjust |= (int)this.powerMeter.Module.Settings[(int)LVPowerMeterSettings.Setting.Gain].Value;
		}

		public virtual void SetMWGain(int port, int gain)
		{
		}

		/// <summary>
		/// A null button is ignored; others go after the Log and Zero Adjust buttons.
		/// </summary>
		public void AddToolbarButton(ToolStripButton button)
		{
			if (button == null)
				return;
			lvToolStrip.Items.Add(button);
		}

		#region LVModuleForm overridable members
		/// <summary>
		/// This method is called at the startup
		/// </summary>
		protected override void Initialize()
		{
			// Runs from OnLoad; the display form and timer it uses come from the constructor.
			this.powerMeter = LVPowerMeter.GetApp();
			this.powerMeterDisplayForm.Show(this.dockPanel, DockState.Document);
			this.powerMeterDisplayForm.Initialize();
			this.powerMeterDisplayForm.Activate();
			this.timer.Start();

			// Reset the display
			UpdateDisplay(0);
			InitEventPropertyGrid();
			ResetSettings();
		}		

		protected override void OnMenuPopUp(Object sender, EventArgs e)
		{	
			// Refreshes check marks only when the View menu opens, from the stored Mode and the
			// toolbar state.
			string id = ((LVModuleMenuEventArgs) e).Id;
			LVPowerMeterSettings.Mode mode = (LVPowerMeterSettings.Mode)this.powerMeter.Module.Settings[(int)LVPowerMeterSettings.Setting.Mode].Value;
			if( id == "View" )
			{
				if(mode == LVPowerMeterSettings.Mode.Lin)
				{
					linMenuItem.Checked = true;
					logMenuItem.Checked = false;
				}
				else
				{
					linMenuItem.Checked = false;
					logMenuItem.Checked = true;
				}
				statusbarMenuItem.Checked = statusBar.Visible;
				zeroAdjustMenuItem.Checked = tsBtnZeroAdjust.Checked;
			}
		}

		protected override void OnMenuItemClick(Object sender, EventArgs e)
		{
			string id = ((LVModuleMenuEventArgs) e).Id;

			// The item's check still holds the old state here, so unchecked means start and
			// checked means end.
			if (id == "View.ZeroAdjust")
			{
				if(zeroAdjustMenuItem.Checked == false)
				{
					ProcessCommand("View.StartZeroAdjust");
				}
				else
				{
					ProcessCommand("View.EndZeroAdjust");
				}
			}
			else
			{
				ProcessCommand(id);
			}
		}

		/// <summary>
		/// The sender is the LVSetting that changed; its Id picks the branch and Range changes fall
		/// through with no action.
		/// </summary>
		protected void OnSettingsChanged (object sender, EventArgs e)
		{
			LVCommonSettings settingsList = powerMeter.Module.Settings;

			switch (((LVSetting) sender).Id)
			{
				// Linear/Log
				case (int)LVPowerMeterSettings.Setting.Mode:
					SetStatusBarText();
					// Mode changes the range family, so the range is recomputed from the current
					// gain.
					SetRange((int)settingsList[(int)LVPowerMeterSettings.Setting.Gain].Value);
					if ((LVPowerMeterSettings.Mode)((LVSetting)sender).Value == LVPowerMeterSettings.Mode.Lin)
					{
						tsBtnLog.Checked = false;
						linMenuItem.Checked = true;
						logMenuItem.Checked = false;
					}
					else
					{
						tsBtnLog.Checked = true;
						linMenuItem.Checked = false;
						logMenuItem.Checked = true;
					}
					// Units change last, after Range and the check marks already match the new
					// mode.
					LVPowerMeter.GetApp().ChangeUnits();
					break;
				// Select gain
				case (int)LVPowerMeterSettings.Setting.Gain:
					SetRange((int)settingsList[(int)LVPowerMeterSettings.Setting.Gain].Value);
					break; 
			}	
		}

		protected void SetTextValue(string powerMeterValue)
		{
			powerMeterDisplayForm.DisplayValue = powerMeterValue;
		}

		/// <summary>
		/// Falls back to linear when there is no module; GetRange gives -1 and GetGain 0 dB in the
		/// same case.
		/// </summary>
		protected LVPowerMeterSettings.Mode GetMode()
		{
			LVModule powerMeterModule = this.powerMeter.Module;
			if( powerMeterModule != null )
				return (LVPowerMeterSettings.Mode)powerMeterModule.Settings[(int)LVPowerMeterSettings.Setting.Mode].Value;
			else
				return LVPowerMeterSettings.Mode.Lin;
		}

		protected int GetRange()
		{
			LVModule powerMeterModule = this.powerMeter.Module;
			if( powerMeterModule != null )
				return (int)powerMeterModule.Settings[(int)LVPowerMeterSettings.Setting.Range].Value;
			else
				return -1;
		}

		protected LVPowerMeterSettings.Gain GetGain()
		{
			LVModule powerMeterModule = this.powerMeter.Module;
			if( powerMeterModule != null )
				return (LVPowerMeterSettings.Gain)powerMeterModule.Settings[(int)LVPowerMeterSettings.Setting.Gain].Value;
			else
				return LVPowerMeterSettings.Gain._0dB;
		}

		protected void TranslateAboutDialog()
		{
			if((aboutForm == null) || (LVPowerMeter.GetApp() == null))
				return;

			aboutForm.Title = LVLanguage.GetText("LKEY_23", Assembly.GetExecutingAssembly());
			aboutForm.SoftName = LVLanguage.GetText("LKEY_24", Assembly.GetExecutingAssembly());
			// A negative FromYear shows only ToYear; otherwise both are shown joined by ", ".
			LVPowerMeterAppSettings appSettings = (LVPowerMeterAppSettings)powerMeter.Settings;
			aboutForm.Version = (string) appSettings[LVPowerMeterAppSettings.Setting.Version].Value;
			int fromYear = (int) appSettings[LVPowerMeterAppSettings.Setting.FromYear].Value;
			int toYear = (int) appSettings[LVPowerMeterAppSettings.Setting.ToYear].Value;
			if( fromYear < 0 )
				aboutForm.Year = toYear.ToString();
			else
				aboutForm.Year = fromYear.ToString() + ", " + toYear.ToString();
		}

		protected virtual void OnToolstripBtnClick(object sender, EventArgs e)
		{
			// The button's Tag holds its command id. With CheckOnClick, Checked already holds the
			// new state when Click fires, so checked means start the adjust or switch to log.
			String Id = (String)((ToolStripButton)sender).Tag;
			if (Id == "View.Log")
			{
				if(tsBtnLog.Checked == true)
				{
					ProcessCommand("View.Logarithmic");
				}
				else
				{
					ProcessCommand("View.Linear");
				}
			}
			else if (Id == "View.ZeroAdjust")
			{
				if(tsBtnZeroAdjust.Checked == true)
				{
					ProcessCommand("View.StartZeroAdjust");
				}
				else
				{
					ProcessCommand("View.EndZeroAdjust");
				}
			}
			else
			{
				ProcessCommand(Id);
			}
		}

		/// <summary>
		/// Runs on each 100 ms tick; this class does nothing here.
		/// </summary>
		protected virtual void OnTick(Object sender, EventArgs e)
		{

		}
		#endregion

		#region private methods
		private void ProcessCommand(string id)
		{
			// Every menu, toolbar and popup command passes through this switch by its string id;
			// unknown ids only write a trace line.
			LVCommonSettings settingsList = this.powerMeter.Module.Settings;

			switch (id)
			{
				case "File.Close":
					Close();
					break;
				case "View.Statusbar":
					if (statusBar.Visible)
					{
						statusBar.Hide();
					}
					else
					{
						statusBar.Show();
					}
					break;
				case "View.Linear":
					settingsList[(int)LVPowerMeterSettings.Setting.Mode].Value = LVPowerMeterSettings.Mode.Lin;
					break;
				case "View.Logarithmic":
					settingsList[(int)LVPowerMeterSettings.Setting.Mode].Value = LVPowerMeterSettings.Mode.Log;
					break;
				case "View.StartZeroAdjust":
					// Control to the zero adjust correct gain
					if ((int)settingsList[(int)LVPowerMeterSettings.Setting.Gain].Value == (int)LVPowerMeterSettings.Gain._40dB)
					{
						if (((gainZeroAdjust & (int)LVPowerMeterSettings.Gain._0dB) == 0) || ((gainZeroAdjust & (int)LVPowerMeterSettings.Gain._20dB) == 0))
						{
							MessageBox.Show(LVLanguage.GetText("LKEY_50", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_24", Assembly.GetExecutingAssembly()));
							tsBtnZeroAdjust.Checked = false;
							zeroAdjustMenuItem.Checked = false;
							break;
						}
					}

					LVMessagePopperEx.ButtonClick += new LVMessagePopperEx.LVMessagePopperExEvent(MessagePopButtonClick);
					LVMessagePopperEx.Show(LVLanguage.GetText("LKEY_48", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_49", Assembly.GetExecutingAssembly()));
					// Clearing zeroAdjusted grays the display and shows zero until a caller sets
					// ZeroAdjusted again.
					zeroAdjusted = false;
					zeroAdjustMenuItem.Checked = true;
					tsBtnZeroAdjust.Checked = true;
					settingsList[(int)LVPowerMeterSettings.Setting.ZeroAdjustMode].Value = 1;
					break;
				case "View.EndZeroAdjust":
					LVMessagePopper.Close();
					zeroAdjustMenuItem.Checked = false;
					if (tsBtnZeroAdjust.Checked == true)
					{
						tsBtnZeroAdjust.Checked = false;
					}
					// ZeroAdjustMode gets the sum of the three Gain values, where starting set it
					// to 1.
					settingsList[(int)LVPowerMeterSettings.Setting.ZeroAdjustMode].Value = (int)LVPowerMeterSettings.Gain._0dB + (int)LVPowerMeterSettings.Gain._20dB + (int)LVPowerMeterSettings.Gain._40dB;
					break;
				case "Options.PowerFactor":
					LVPowerMeterPowerFactorForm powerMeterPowerFactorForm = new LVPowerMeterPowerFactorForm();
					powerMeterPowerFactorForm.ShowDialog();
					// Disposed here, on the window's thread, it lets go of the message boxes it owned; left
					// to the collector, Mono's finalizers of both would work on its window.
					powerMeterPowerFactorForm.Dispose();
					break;

				// Help
				case "Help.Contents":
					Help.ShowHelp(this, mHelpProvider.HelpNamespace);
					break;
				case "Help.About":
					aboutForm.ShowDialog();
					break;
				// RaltaLia
				case "RaltaLia.HomePage":
					LVPowerMeter.GetApp().OpenBrowser("http://www.instrument-vendor.example");
					break;
				case "RaltaLia.TechSupport":
					LVPowerMeter.GetApp().OpenEmailClient("support@instrument-vendor.example", null, null, "", "");
					break;
				default:
					Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
					break;
		}

		}

		/// <summary>
		/// Initialize comes first, since TranslateAboutDialog and SetStatusBarText read powerMeter,
		/// which Initialize assigns.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			Initialize();
			TranslateAboutDialog();
			this.SetStatusBarText();
		}
		
		// When the form is closed, deactivate the parent by
		// setting focus to itself.
		private void OnClosing(object sender, CancelEventArgs e)
		{
			Win32.SetActiveWindow(powerMeter.GetWndParent().ToInt32());
			Win32.SetFocus(powerMeter.GetWndParent().ToInt32());
		}

		/// <summary>
		/// Red above supValue, cyan below infValue, else lime text with a green bar. In range 1, -5
		/// lies in -10 to 0 and shows lime.
		/// </summary>
		private void SelectDisplayColor(float value, float infValue, float supValue)
		{
			if (!this.zeroAdjusted)
			{
				this.powerMeterDisplayForm.TextColor = Color.DarkGray;
				this.powerMeterDisplayForm.BarColor = Color.DarkGray;
			}
			else
			{
				// Select the color to display
				if (value > supValue)
				{
					this.powerMeterDisplayForm.TextColor = Color.Red;
					this.powerMeterDisplayForm.BarColor = Color.Red;
				}
				else if (value < infValue)
				{
					this.powerMeterDisplayForm.TextColor = Color.Cyan;
					this.powerMeterDisplayForm.BarColor = Color.Cyan;
				}
				else
				{
					this.powerMeterDisplayForm.TextColor = Color.Lime;
					this.powerMeterDisplayForm.BarColor = Color.Green;
				}
			}
		}

		/// <summary>
		/// Linear and log at 0 dB give value/range*100, so 0.5 in range 4 fills 50. Other log gains
		/// invert the percentage: -30 in range 2 gives -30/-100*100 = 30, so the bar shows 70.
		/// </summary>
		private void SetProgressBar(float value, float range)
		{
			// If not zero adjusted, we must set progress bar at zero
			if(!zeroAdjusted)
			{
				this.powerMeterDisplayForm.ProgressBarValue = 0;
			}
			// If linear mode, we show "normal" progreesion bar
			else if (GetMode() ==  LVPowerMeterSettings.Mode.Lin)
			{
				this.powerMeterDisplayForm.ProgressBarValue = value/range * 100;
			}
			// else, we create a negative progression
			else if (GetGain() == LVPowerMeterSettings.Gain._0dB)
			{
				this.powerMeterDisplayForm.ProgressBarValue = value/range * 100;
			}
			else
			{
				this.powerMeterDisplayForm.ProgressBarValue = 100 - value/range * 100;
			}
		}
		#endregion 

		#region winforms design generated code for controls
		/// <summary>
		/// Menu ids set through idProvider are the strings ProcessCommand switches on; Zero Adjust
		/// sits under Options but keeps the id View.ZeroAdjust that OnMenuItemClick checks.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVPowerMeterModuleForm));
			WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
			WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin2 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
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
			this.idProvider = new LVIdPropertyProvider(this.components);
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
			this.optionsMenuItem = new System.Windows.Forms.MenuItem();
			this.zeroAdjustMenuItem = new System.Windows.Forms.MenuItem();
			this.powerFactorMenuItem = new System.Windows.Forms.MenuItem();
			this.mainMenu = new LVModuleMenu();
			this.languageProvider = new LVLanguagePropertyProvider(this.components);
			this.statusBar = new LVStatusBar();
			this.statusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.lvToolStrip = new LVToolStrip();
			this.tsBtnLog = new System.Windows.Forms.ToolStripButton();
			this.tsBtnZeroAdjust = new System.Windows.Forms.ToolStripButton();
			this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel)).BeginInit();
			this.lvToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\\\Zallevia Didactic\\\\Helps\\\\ PowerMeterMW0.chm";
			// 
			// tbBtnImageList
			// 
			this.tbBtnImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tbBtnImageList.ImageStream")));
			this.tbBtnImageList.TransparentColor = System.Drawing.Color.Magenta;
			this.tbBtnImageList.Images.SetKeyName(0, "log.bmp");
			this.tbBtnImageList.Images.SetKeyName(1, "Zero.bmp");
			// 
			// idProvider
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
			this.languageProvider.SetTranslationID(this.linMenuItem, "LKEY_44");
			// 
			// logMenuItem
			// 
			this.idProvider.SetId(this.logMenuItem, "View.Logarithmic");
			this.logMenuItem.Index = 3;
			this.logMenuItem.RadioCheck = true;
			this.logMenuItem.Text = "Logarithmic";
			this.languageProvider.SetTranslationID(this.logMenuItem, "LKEY_45");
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
			// optionsMenuItem
			// 
			this.idProvider.SetId(this.optionsMenuItem, "Options");
			this.optionsMenuItem.Index = 2;
			this.optionsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.zeroAdjustMenuItem,
            this.powerFactorMenuItem});
			this.optionsMenuItem.Text = "&Options";
			this.languageProvider.SetTranslationID(this.optionsMenuItem, "LKEY_51");
			// 
			// zeroAdjustMenuItem
			// 
			this.idProvider.SetId(this.zeroAdjustMenuItem, "View.ZeroAdjust");
			this.zeroAdjustMenuItem.Index = 0;
			this.zeroAdjustMenuItem.Text = "&Zero Adjust";
			this.languageProvider.SetTranslationID(this.zeroAdjustMenuItem, "LKEY_47");
			// 
			// powerFactorMenuItem
			// 
			this.idProvider.SetId(this.powerFactorMenuItem, "Options.PowerFactor");
			this.powerFactorMenuItem.Index = 1;
			this.powerFactorMenuItem.Text = "&Power Factor...";
			this.languageProvider.SetTranslationID(this.powerFactorMenuItem, "LKEY_55");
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
			this.statusBar.Location = new System.Drawing.Point(0, 144);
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
            this.tsBtnLog,
            this.tsBtnZeroAdjust});
			this.lvToolStrip.Location = new System.Drawing.Point(0, 0);
			this.lvToolStrip.Name = "lvToolStrip";
			this.lvToolStrip.Size = new System.Drawing.Size(494, 25);
			this.lvToolStrip.TabIndex = 4;
			this.lvToolStrip.Text = "lvToolStrip1";
			// 
			// tsBtnLog
			// 
			this.tsBtnLog.CheckOnClick = true;
			this.tsBtnLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBtnLog.Image = global::RaltaLia.Instruments.LVPowerMeter.Properties.Resources.Log;
			this.tsBtnLog.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnLog.Name = "tsBtnLog";
			this.tsBtnLog.Size = new System.Drawing.Size(23, 22);
			this.tsBtnLog.Tag = "View.Log";
			this.tsBtnLog.Text = "toolStripButton1";
			this.tsBtnLog.Click += new System.EventHandler(this.OnToolstripBtnClick);
			// 
			// tsBtnZeroAdjust
			// 
			this.tsBtnZeroAdjust.CheckOnClick = true;
			this.tsBtnZeroAdjust.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBtnZeroAdjust.Image = global::RaltaLia.Instruments.LVPowerMeter.Properties.Resources.Zero;
			this.tsBtnZeroAdjust.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnZeroAdjust.Name = "tsBtnZeroAdjust";
			this.tsBtnZeroAdjust.Size = new System.Drawing.Size(23, 22);
			this.tsBtnZeroAdjust.Tag = "View.ZeroAdjust";
			this.tsBtnZeroAdjust.Text = "toolStripButton1";
			this.tsBtnZeroAdjust.Click += new System.EventHandler(this.OnToolstripBtnClick);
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
			this.dockPanel.Size = new System.Drawing.Size(494, 119);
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
			dockPaneStripSkin2.DocumentGradient = dockPaneStripGradient1;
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
			dockPaneStripSkin2.ToolWindowGradient = dockPaneStripToolWindowGradient1;
			dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin2;
			this.dockPanel.Skin = dockPanelSkin1;
			this.dockPanel.TabIndex = 6;
			// 
			// LVPowerMeterModuleForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(494, 166);
			this.Controls.Add(this.dockPanel);
			this.Controls.Add(this.lvToolStrip);
			this.Controls.Add(this.statusBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpFileName = "PowerMeterMW0.chm";
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\\\Zallevia Didactic\\\\Helps\\\\ PowerMeterMW0.chm";
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.Name = "LVPowerMeterModuleForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Power Meter";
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
