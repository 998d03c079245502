/*
 * Hosts the ammeter/voltmeter front panel inside a host application's window: it owns a menu, a
 * toolbar, a docked display form, an about box and a 100 ms timer. Menu clicks and toolbar clicks
 * both become command strings such as "View.ContinuousRefresh", which ProcessCommand turns into
 * changes of the shared module Settings table. Changes to the Refresh setting come back through
 * OnSettingsChanged, which asks the acquisition controller for ammeter and voltmeter data and then
 * syncs the toolbar. While continuous refresh runs, each timer tick rewrites the Refresh setting,
 * so readings are requested again. UpdateDisplayA/UpdateDisplayV turn a reading and the current
 * range setting into the display text and a bar percentage.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;


namespace RaltaLia.Instruments.LVAmVoltmeter
{
	/// <summary>
	/// The main form of the module.
	/// </summary>
	public class LVAmVoltmeterModuleForm : RaltaLia.Windows.GuiComponents.LVModuleForm, RaltaLia.Localization.ITranslatableContainer
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList tbBtnImageList;
		protected RaltaLia.Windows.Forms.LVIdPropertyProvider idProvider;
		private RaltaLia.Windows.Forms.LVModuleMenu mainMenu;
		private System.Windows.Forms.MenuItem fileMenuItem;
		private System.Windows.Forms.MenuItem viewMenuItem;
		private System.Windows.Forms.MenuItem helpMenuItem;
		private System.Windows.Forms.MenuItem mMenuItemLogoZallevia;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
		private System.Windows.Forms.MenuItem closeMenuItem;
		private System.Windows.Forms.MenuItem refreshMenuItem;
		private System.Windows.Forms.MenuItem continuousRefreshMenuItem;
		private System.Windows.Forms.MenuItem contentsMenuItem;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton tsBtnRefresh;
		private System.Windows.Forms.ToolStripButton tsBtnContinuousRefresh;
		private System.Windows.Forms.ToolStripButton tsBtnZeroAdjust;
		private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
		protected LVAmVoltmeterDisplayForm amVoltmeterDisplayForm;
		protected LVAmVoltmeterAboutForm aboutForm;
		private System.Windows.Forms.MenuItem optionsMenuItem;
		private System.Windows.Forms.MenuItem zeroAdjustMenuItem;
		/// <summary>
		/// Created in the constructor rather than in InitializeComponent; passing components adds
		/// it to that container, so it is disposed with the form.
		/// </summary>
		private System.Windows.Forms.Timer timer;

		/// <summary>
		/// Builds the window owned by the host window hParent, with its display form, about box
		/// and the timer that asks the box for readings during continuous refresh.
		/// </summary>
		public LVAmVoltmeterModuleForm(IntPtr hParent)
		{
			InitializeComponent();

			// Registers this form's language provider before base.Initialize runs. The Initialize
			// override in this class needs the display form, so it runs later from OnLoad and not
			// here.
			RaltaLia.Localization.LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
			mainMenu.EnableItemEvents();
			base.Initialize();
			// Makes hParent the owner of this window so that it stays tied to the host window.
			Win32.SetWindowLong(Handle, Win32.GWW_HWNDPARENT, hParent);

			amVoltmeterDisplayForm = new LVAmVoltmeterDisplayForm();
			aboutForm = new LVAmVoltmeterAboutForm();
			timer = new System.Windows.Forms.Timer(components);
			timer.Tick += new EventHandler(OnTick);
		}

		#region Gestion des paramètres de persistance

		/// <summary>
		/// Active les paramètres par défaut du module.
		/// </summary>
		public void ResetSettings()
		{
					
		}

		/// <summary>
		/// Fills setting with one record per channel, first A (LKEY_47) then V (LKEY_48). Any
		/// records the caller passed in are cleared first. The instrument name is the runtime type
		/// name of the app object.
		/// </summary>
		public void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
		{
			RaltaLia.LVRecordSetting record = new RaltaLia.LVRecordSetting();
			instrument = LVAmVoltmeter.GetApp().GetType().Name;
			instrumentName = RaltaLia.Instruments.LVAmVoltmeter.Resources.Translation.Strings.LKEY_24;
			setting.Clear();

			record = new RaltaLia.LVRecordSetting(instrument, 
												Resources.Translation.Strings.LKEY_47,
												Resources.Translation.Strings.LKEY_49,
												"");
			setting.Add(record);

			record = new RaltaLia.LVRecordSetting(instrument, 
												Resources.Translation.Strings.LKEY_48,
												Resources.Translation.Strings.LKEY_50,
												"");
			setting.Add(record);
		}

		/// <summary>
		/// Reads the two display strings back as floats, A first and then V, in the same order as
		/// GetTableSetting. Convert.ToSingle uses the current culture, which matches the "0.00"
		/// formatting in UpdateDisplayA/V. A display text that cannot be parsed throws
		/// FormatException.
		/// </summary>
		public void GetTableData(ref ArrayList data)
		{
			string instrument = LVAmVoltmeter.GetApp().GetType().Name;
			RaltaLia.LVRecordData record = new RaltaLia.LVRecordData();
			data.Clear();

			record = new RaltaLia.LVRecordData(instrument, 
											Resources.Translation.Strings.LKEY_47,
											System.Convert.ToSingle(this.DisplayForm.DisplayAValue));
			data.Add(record);

			record = new RaltaLia.LVRecordData(instrument, 
											Resources.Translation.Strings.LKEY_48,
											System.Convert.ToSingle(this.DisplayForm.DisplayVValue));
			data.Add(record);
		}
		#endregion

		#region Interface publique
		/// <summary>
		/// Référence vers le gestionnaire de fenêtre de la face-avant.
		/// </summary>
		public LVAmVoltmeterDisplayForm DisplayForm
		{
			get { return amVoltmeterDisplayForm; }
		}

		/// <summary>
		/// Full scale comes from the ARange setting: 1 gives 7.5, 2 gives 0.75 and 4 gives 0.075.
		/// Any other value, including -1 from GetARange when there is no module, is traced and 7.5
		/// is kept. Example: value 3.75 with ARange 1 gives text "3.75" and bar 3.75 / 7.5 * 100 =
		/// 50.
		/// </summary>
		public void UpdateDisplayA(float value)
		{			
			float range = 7.5f;
			string precision = "0.00";
			switch(GetARange()) 
			{
				case 1 :
					range = 7.5f;
					break;
				case 2 :
					range = 0.75f;					
					break;
				case 4 :
					range = 0.075f;
					break;
				default:
					Trace.Write("Error displaying the units");
					break;
			}
			SetTextAValue(value.ToString(precision));
			SetProgressBarA(value, range);
		}
				
		/// <summary>
		/// Same scheme as UpdateDisplayA with a 4.8 full scale divided by 10 or 100 for VRange 2 or
		/// 4. The bar uses the offset formula in SetProgressBarV, so 0 V does not give an empty
		/// bar.
		/// </summary>
		public void UpdateDisplayV(float value)
		{
			float range = 4.8f;
			string precision = "0.00";
			switch(GetVRange()) 
			{
				case 1 :
					range = 4.8f;
					break;
				case 2 :
					range = 0.48f;					
					break;
				case 4 :
					range = 0.048f;
					break;
				default:
					Trace.Write("Error displaying the units");
					break;
			}
			SetTextVValue(value.ToString(precision));
			SetProgressBarV(value, range);
		}

		/// <summary>
		/// Unit labels are fixed and do not change with the range setting.
		/// </summary>
		public string GetAUnits()
		{
			return "mA";
		}

		public string GetVUnits()
		{
			return "V";		
		}

		#endregion

		#region InterfaceLVTranslatable
		public void Translate(string language)
		{
			// Change the language
			RaltaLia.Localization.LVLanguage.SetLanguage(language);
		}

		public override void OnTranslate(object sender, EventArgs e)
		{
			// be sure to call the base
			base.OnTranslate(sender, e);
			
			// Translate specifics
			TranslateAboutDialog();

			// The toolbar buttons have no translation ID in InitializeComponent, unlike the menu
			// items, so their tooltips are translated here on each language change.
			tsBtnRefresh.ToolTipText = RaltaLia.Localization.LVLanguage.GetText("LKEY_40",  Assembly.GetExecutingAssembly());
			tsBtnContinuousRefresh.ToolTipText = RaltaLia.Localization.LVLanguage.GetText("LKEY_41", Assembly.GetExecutingAssembly());
			tsBtnZeroAdjust.ToolTipText = RaltaLia.Localization.LVLanguage.GetText("LKEY_42", Assembly.GetExecutingAssembly());
		}	
		#endregion

		#region Gestion de la fenêtre parent

		/// <summary>
		/// Libère la fenêtre parent actuelle, s'il y a lieu.
		/// Il s'agit d'une solution temporaire afin de désactiver le comportement
		/// de SetWindowPos dans LVForm.cs dont ne veut pas les instruments accessibles à partir
		/// des modules de manipulation.
		/// </summary>
		public void releaseParent()
		{
			Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, new IntPtr(0));
		}
		#endregion

		#region Accesseur
		/// <summary>
		/// Resource manager for this assembly's translated strings, the same source GetText uses
		/// here.
		/// </summary>
		public ResourceManager GetRessMgr()
		{
			return RaltaLia.Localization.LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}
		#endregion

		#region Gestion des transactions avec la carte d'acquisition
		/// <summary>
		/// Call this only once the module and the display form exist. Range changes go to both this
		/// form and the display form, but this form's handler acts only on Refresh. Calling it
		/// twice would subscribe every handler twice.
		/// </summary>
		public void InitEventPropertyGrid()
		{
			LVCommonSettings settings = LVAmVoltmeter.GetApp().Module.Settings;
			
			settings[(int)LVAmVoltmeterSettings.Setting.Refresh].SettingChanged += new EventHandler(OnSettingsChanged);
			settings[(int)LVAmVoltmeterSettings.Setting.ARange].SettingChanged += new EventHandler(OnSettingsChanged);
			settings[(int)LVAmVoltmeterSettings.Setting.ARange].SettingChanged += new EventHandler(amVoltmeterDisplayForm.OnSettingsChanged);
			settings[(int)LVAmVoltmeterSettings.Setting.VRange].SettingChanged += new EventHandler(OnSettingsChanged);
			settings[(int)LVAmVoltmeterSettings.Setting.VRange].SettingChanged += new EventHandler(amVoltmeterDisplayForm.OnSettingsChanged);
		}
		#endregion

		#region Méthodes de mise à jour interne des paramètres
			
		/// <summary>
		/// Writes gain into ARange or VRange only when the port matches and gain is G1, G10 or
		/// G100. Any other port or gain is ignored without error. Writing the setting raises its
		/// SettingChanged, which updates the display form.
		/// </summary>
		public void SetMWGain(int port, int gain)
		{			
			LVModule mod = LVAmVoltmeter.GetApp().Module;
			if((port == (int)LVAmVoltmeterSettings.ModuleDaiPort.AmmeterPort)	&&
				(gain == (int)LVAmVoltmeterSettings.MWGain.G1 ||
				gain == (int)LVAmVoltmeterSettings.MWGain.G10 ||
				gain == (int)LVAmVoltmeterSettings.MWGain.G100  ))
			{
				mod.Settings[(int)LVAmVoltmeterSettings.Setting.ARange].Value = gain;
			}
			if((port == (int)LVAmVoltmeterSettings.ModuleDaiPort.VoltmeterPort)	&&
				(gain == (int)LVAmVoltmeterSettings.MWGain.G1 ||
				gain == (int)LVAmVoltmeterSettings.MWGain.G10 ||
				gain == (int)LVAmVoltmeterSettings.MWGain.G100 ))
			{
				mod.Settings[(int)LVAmVoltmeterSettings.Setting.VRange].Value = gain;
			}
		}
				
		/// <summary>
		/// BeginInvoke posts the call back to the UI thread and returns at once, so from a worker
		/// thread the buttons change after this method has returned.
		/// </summary>
		public void SetToolBarBtnState(bool state)
		{
			// Synchronisation multi-thread avec l'UI
			// Méthode standard à utiliser chaque fois qu'un contrôle
			// de l'UI doit être modifié à partir d'un processus qui n'est pas
			// celui de l'UI.
			if(toolStrip.InvokeRequired)
			{
				toolStrip.BeginInvoke(new SetToolBarBtnStateDelegate(SetToolBarBtnState), new object[] {state});
				return;
			}

			// Each action is enabled or disabled on both the toolbar and the menu, so the two stay
			// in step.
			tsBtnZeroAdjust.Enabled = state;
			zeroAdjustMenuItem.Enabled = state;
			tsBtnRefresh.Enabled = state;
			refreshMenuItem.Enabled = state;
			tsBtnContinuousRefresh.Enabled = state;
			continuousRefreshMenuItem.Enabled = state;
		}
		#endregion

		#region Member functions
		/// <summary>
		/// Called from OnLoad. The display form is docked and initialized before the displays are
		/// zeroed, because UpdateDisplayA/V write into it. The handlers are subscribed before the
		/// continuous-refresh toggle, so that toggle starts the timer and triggers the first data
		/// request.
		/// </summary>
		protected override void Initialize()
		{
			#region Dynamic Form Position
			amVoltmeterDisplayForm.Show(dockPanel, DockState.Document);
			amVoltmeterDisplayForm.Initialize();
			amVoltmeterDisplayForm.Activate();
			#endregion
			
			#region Synchronize the UI
			this.UpdateDisplayA(0);
			this.UpdateDisplayV(0);
			// A refresh mode kept from the last run would make the toggle below stop the refresh.
			LVAmVoltmeter.GetApp().Module.Settings[(int)LVAmVoltmeterSettings.Setting.Refresh].Value = LVAmVoltmeterSettings.RefreshMode.Stopped;
			InitEventPropertyGrid();
			ProcessCommand("View.ContinuousRefresh");
			#endregion
		}

		/// <summary>
		/// Mise à jour du menu en fonction de l'état de l'application
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnMenuPopUp(object sender, EventArgs e)
		{
			// The Id is the string given through idProvider.SetId in InitializeComponent, e.g.
			// "View" for the View menu.
			string id = ((RaltaLia.Windows.Forms.LVModuleMenuEventArgs)e).Id;
			int refresh = (int)LVAmVoltmeter.GetApp().Module.Settings[(int)(LVAmVoltmeterSettings.Setting.Refresh)].Value;

			if(id == "View")
			{
				// The check mark is recomputed from the Refresh setting each time the View menu
				// opens, so it shows the shared setting rather than the last click.
				continuousRefreshMenuItem.Checked = refresh == (int)(LVAmVoltmeterSettings.RefreshMode.ContinuousRefresh);
			}		
		}

		protected override void OnMenuItemClick(object sender, EventArgs e)
		{
			string id = ((RaltaLia.Windows.Forms.LVModuleMenuEventArgs)e).Id;
			ProcessCommand(id);	
		}

		protected void OnSettingsChanged(object sender, EventArgs e)
		{
			// The controller is fetched from the acquisition factory on every change, not cached.
			RaltaLia.Acq.IMWDaiController ctl = (RaltaLia.Acq.IMWDaiController)LVAmVoltmeter.GetApp().Module.AcqFactory.GetInstanceOf(typeof(RaltaLia.Acq.IMWDaiController));
			int id = ((LVSetting)sender).Id;

			if(id == (int)LVAmVoltmeterSettings.Setting.Refresh)
			{
				// Any mode other than Stopped, both single Refresh and each timer-driven
				// ContinuousRefresh write, requests one ammeter and one voltmeter reading.
				if((int)((LVSetting)sender).Value != (int)LVAmVoltmeterSettings.RefreshMode.Stopped)
				{
					ctl.AskAmmeterData();
					ctl.AskVoltmeterData();
				}
				SynchronizeRefresh();
			}
		}
							
		/// <summary>
		/// Synchronise le refresh de l'UI avec
		/// les menus et la tool bar.
		/// </summary>
		protected void SynchronizeRefresh()
		{
			// Zero adjust is allowed only during continuous refresh. It is left untouched while
			// continuousRefreshMenuItem is disabled, so that SetToolBarBtnState(false) holds.
			// Example: after zero adjust, all buttons stay off here until
			// SetToolBarBtnState(true).
			int refresh = (int)LVAmVoltmeter.GetApp().Module.Settings[(int)(LVAmVoltmeterSettings.Setting.Refresh)].Value;
			tsBtnContinuousRefresh.Checked = (refresh == (int)(LVAmVoltmeterSettings.RefreshMode.ContinuousRefresh));
			if(continuousRefreshMenuItem.Enabled)
			{
				tsBtnZeroAdjust.Enabled = (refresh == (int)(LVAmVoltmeterSettings.RefreshMode.ContinuousRefresh));
				zeroAdjustMenuItem.Enabled = (refresh == (int)(LVAmVoltmeterSettings.RefreshMode.ContinuousRefresh));
			}
		}

		/// <summary>
		/// Cette fonction permet la mise à jour du contenu
		/// textuel de l'affichage
		/// </summary>
		/// <param name="value">String à afficher</param>
		protected void SetTextAValue(string value)
		{
			amVoltmeterDisplayForm.DisplayAValue = value;
		}
				
		/// <summary>
		/// Cette fonction permet la mise à jour du contenu
		/// textuel de l'affichage
		/// </summary>
		/// <param name="value">String à afficher</param>
		protected void SetTextVValue(string value)
		{
			amVoltmeterDisplayForm.DisplayVValue = value;
		}
		
		/// <summary>
		/// Returns the raw ARange value, or -1 when the app has no module. UpdateDisplayA treats -1
		/// as an unknown range.
		/// </summary>
		protected int GetARange()
		{
			LVModule mod = LVAmVoltmeter.GetApp().Module;
			if(mod != null)
			{
				return (int)mod.Settings[(int)LVAmVoltmeterSettings.Setting.ARange].Value;
			}
			else
			{
				return -1;
			}
		}

		protected int GetVRange()
		{
			LVModule mod = LVAmVoltmeter.GetApp().Module;
			if(mod != null)
			{
				return (int)mod.Settings[(int)LVAmVoltmeterSettings.Setting.VRange].Value;
			}
			else
			{
				return -1;
			}
		}

		/// <summary>
		/// Safe to call before the app exists; it then returns without touching the about box. A
		/// negative FromYear means that only ToYear is shown. Otherwise it shows "FromYear,
		/// ToYear", e.g. 3 and 7 give "3, 7".
		/// </summary>
		protected void TranslateAboutDialog()
		{
			// Check required objects
			if(aboutForm == null || LVAmVoltmeter.GetApp() == null)
			{
				return;
			}		

			// Title
			aboutForm.Title = RaltaLia.Localization.LVLanguage.GetText("LKEY_23", Assembly.GetExecutingAssembly());

			// Software name
			aboutForm.SoftName = RaltaLia.Localization.LVLanguage.GetText("LKEY_24", Assembly.GetExecutingAssembly());

			// Version
			LVAmVoltmeterAppSettings appSettings = (LVAmVoltmeterAppSettings)((LVApp)LVAmVoltmeter.GetApp()).Settings;
			aboutForm.Version = (string)appSettings[LVAmVoltmeterAppSettings.Setting.Version].Value;
			
			// Copyrights
			int fromYear = (int)appSettings[LVAmVoltmeterAppSettings.Setting.FromYear].Value;
			int toYear = (int)appSettings[LVAmVoltmeterAppSettings.Setting.ToYear].Value;
			if(fromYear < 0)
			{
				aboutForm.Year = toYear.ToString();
			}
			else
			{
				aboutForm.Year = fromYear.ToString() + ", " + toYear.ToString();
			}
		}
		#endregion

		/// <summary>
		/// refresh is read once before the switch, so the continuous-refresh toggle decides on the
		/// mode as it was before this command. Both menu ids and toolbar Tag strings arrive here.
		/// </summary>
		private void ProcessCommand(string id)
		{
			LVCommonSettings settingsList = LVAmVoltmeter.GetApp().Module.Settings;
			int refresh = (int)settingsList[(int)(LVAmVoltmeterSettings.Setting.Refresh)].Value;
			switch(id) 
			{
				case "File.Close" :
					this.Close();					
					break;

				case "View.Refresh" :
					// A single refresh stops the timer first. Writing Refresh then makes
					// OnSettingsChanged request one reading.
					timer.Stop();
					settingsList[(int)(LVAmVoltmeterSettings.Setting.Refresh)].Value = LVAmVoltmeterSettings.RefreshMode.Refresh;
					tsBtnContinuousRefresh.Checked = false;
					break;

				case "View.ContinuousRefresh":
					// Toggle: if continuous mode is on, the timer stops and the mode becomes
					// Stopped. Otherwise the timer starts at 100 ms and the mode becomes
					// ContinuousRefresh. The button's Checked state is set explicitly because
					// CheckOnClick has already flipped it on click.
					if(refresh == (int)(LVAmVoltmeterSettings.RefreshMode.ContinuousRefresh))
					{
						timer.Stop();
						settingsList[(int)(LVAmVoltmeterSettings.Setting.Refresh)].Value = LVAmVoltmeterSettings.RefreshMode.Stopped;
						tsBtnContinuousRefresh.Checked = false;
					}
					else
					{
						// 100 millisecondes
						timer.Interval = 100;
						timer.Start();
						settingsList[(int)(LVAmVoltmeterSettings.Setting.Refresh)].Value = LVAmVoltmeterSettings.RefreshMode.ContinuousRefresh;
						tsBtnContinuousRefresh.Checked = true;					
					}					
					break;
				
				case "Options.ZeroAdjust" :
					string message = RaltaLia.Localization.LVLanguage.GetText("LKEY_45", Assembly.GetExecutingAssembly());
					string caption = RaltaLia.Localization.LVLanguage.GetText("LKEY_24", Assembly.GetExecutingAssembly());
					DialogResult choix = MessageBox.Show(message,
														caption,
														MessageBoxButtons.OKCancel,
														MessageBoxIcon.Warning);
					// On OK the refresh and zero-adjust actions are disabled before the ZeroAdjust
					// setting is written. On Cancel nothing changes.
					if(choix == DialogResult.OK)
					{
						SetToolBarBtnState(false);
						settingsList[(int)(LVAmVoltmeterSettings.Setting.ZeroAdjust)].Value = 1;
					}
					break;
				

				case "Help.Contents" :
					System.Windows.Forms.Help.ShowHelp(this, mHelpProvider.HelpNamespace);
					break;

				case "Help.About" :
					aboutForm.ShowDialog();
					break;

				case "RaltaLia.HomePage" :
					((LVApp)LVAmVoltmeter.GetApp()).OpenBrowser("http://www.vendor.example");
					break;
				
				case "RaltaLia.TechSupport" :
					((LVApp)LVAmVoltmeter.GetApp()).OpenEmailClient("support@vendor.example", null, null, "", "");
					break;

				default :
					// Unknown ids are only traced.
					System.Diagnostics.Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
					break;
			}
		}

		/// <summary>
		/// Called when a toolbar button is pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnToolstripButtonClick(object sender, EventArgs e)
		{
			// The Tag of each toolbar button holds the same command string as the matching menu
			// item, so both paths share ProcessCommand.
			string id = (string)((ToolStripButton)sender).Tag;
			ProcessCommand(id);			
		}

		/// <summary>
		/// This event is raised when the form is initialized.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLoad(object sender, EventArgs e)
		{			
			Initialize();
			TranslateAboutDialog();
		}

		/// <summary>
		/// This event is raised just before the WM_CLOSE message passed to WndProc().
		/// This allow us to set the windows parent before closing the module.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Activates and focuses the host window before this window closes, so focus goes back
			// to the host.
			Win32.SetActiveWindow(((LVApp)LVAmVoltmeter.GetApp()).GetWndParent().ToInt32());
			Win32.SetFocus(((LVApp)LVAmVoltmeter.GetApp()).GetWndParent().ToInt32());
		}
		#region Evenement du timer
		/// <summary>
		/// Called at each timer tick.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTick(object sender, EventArgs e)
		{
			// Rewriting the mode on each tick raises the Refresh setting's change handler, which
			// requests new readings every 100 ms.
			LVAmVoltmeter.GetApp().Module.Settings[(int)LVAmVoltmeterSettings.Setting.Refresh].Value = LVAmVoltmeterSettings.RefreshMode.ContinuousRefresh;
		}
		#endregion
		
		#region Fonctions internes à l'UI
		/// <summary>
		/// Cette fonction permet de colorier en rouge, bleu ou vert
		/// les affichages de a la face avant.
		/// </summary>
		/// <param name="value">Valeur à afficher</param>
		/// <param name="infValue">Valeur inf, si la valeur se trouve
		/// entre </param>
		/// <param name="supValue">Valeur sup</param>
		private void SelectDisplayAColor(float value, float infValue, float supValue)
		{
			// Values above supValue turn red and values below infValue turn cyan. Values from
			// infValue to supValue, inclusive, get lime text and a green bar.
			if(value > supValue)
			{
				amVoltmeterDisplayForm.TextAColor = Color.Red;
				amVoltmeterDisplayForm.BarAColor = Color.Red;
			}
			else
			{
				if(value < infValue)
				{
					amVoltmeterDisplayForm.TextAColor = Color.Cyan;
					amVoltmeterDisplayForm.BarAColor = Color.Cyan;
				}
				else
				{
					amVoltmeterDisplayForm.TextAColor = Color.Lime;
					amVoltmeterDisplayForm.BarAColor = Color.Green;
				}
			}
		}
		
		/// <summary>
		/// Cette fonction permet de colorier en rouge, bleu ou vert
		/// les affichages de a la face avant.
		/// </summary>
		/// <param name="value">Valeur à afficher</param>
		/// <param name="infValue">Valeur inf, si la valeur se trouve
		/// entre </param>
		/// <param name="supValue">Valeur sup</param>
		private void SelectDisplayVColor(float value, float infValue, float supValue)
		{
			// Same thresholds and colours as SelectDisplayAColor, applied to the V display.
			if(value > supValue)
			{
				amVoltmeterDisplayForm.TextVColor = Color.Red;
				amVoltmeterDisplayForm.BarVColor = Color.Red;
			}
			else
			{
				if(value < infValue)
				{
					amVoltmeterDisplayForm.TextVColor = Color.Cyan;
					amVoltmeterDisplayForm.BarVColor = Color.Cyan;
				}
				else
				{
					amVoltmeterDisplayForm.TextVColor = Color.Lime;
					amVoltmeterDisplayForm.BarVColor = Color.Green;
				}
			}
		}
		
		/// <summary>
		/// Cette fonction permet la mise à jour la position
		/// de la barre par un pourcentage
		/// </summary>
		/// <param name="value">Valeur à passer</param>
		/// <param name="range">Étendue de mesure</param>
		private void SetProgressBarA(float value, float range)
		{
			// Percentage of full scale, e.g. 0.375 on the 0.75 range gives 50. Negative values
			// give a negative percentage.
			amVoltmeterDisplayForm.ProgressBarAValue = value / range * 100;
		}

		/// <summary>
		/// Cette fonction permet la mise à jour la position
		/// de la barre par un pourcentage
		/// </summary>
		/// <param name="value">Valeur à passer</param>
		/// <param name="range">Étendue de mesure</param>
		private void SetProgressBarV(float value, float range)
		{
			// Maps -0.65 to 0 % and range to 100 %. Example on the 4.8 range: 0 V gives 100 * 0.65
			// / 5.45 ≈ 11.9, and 4.8 V gives 100.
			amVoltmeterDisplayForm.ProgressBarVValue = 100 * (value - (-0.65f)) / (range - (-0.65f));
		}
		
		private void OnShown(object sender, EventArgs e)
		{			
			ProcessCommand("View.ZeroAdjust");
		}
		#endregion

		#region Code généré par le concepteur Windows Form

		/// <summary>
		/// Lets SetToolBarBtnState pass itself to BeginInvoke when it is called off the UI thread.
		/// </summary>
		private delegate void SetToolBarBtnStateDelegate(bool state);
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVAmVoltmeterModuleForm));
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
			this.refreshMenuItem = new System.Windows.Forms.MenuItem();
			this.continuousRefreshMenuItem = new System.Windows.Forms.MenuItem();
			this.helpMenuItem = new System.Windows.Forms.MenuItem();
			this.contentsMenuItem = new System.Windows.Forms.MenuItem();
			this.mMenuItemLogoZallevia = new System.Windows.Forms.MenuItem();
			this.optionsMenuItem = new System.Windows.Forms.MenuItem();
			this.zeroAdjustMenuItem = new System.Windows.Forms.MenuItem();
			this.mainMenu = new RaltaLia.Windows.Forms.LVModuleMenu();
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.tsBtnRefresh = new System.Windows.Forms.ToolStripButton();
			this.tsBtnContinuousRefresh = new System.Windows.Forms.ToolStripButton();
			this.tsBtnZeroAdjust = new System.Windows.Forms.ToolStripButton();
			this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\\\Helps\\\\PinDiodeBias0.chm";
			// 
			// tbBtnImageList
			// 
			this.tbBtnImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tbBtnImageList.ImageStream")));
			this.tbBtnImageList.TransparentColor = System.Drawing.Color.Magenta;
			this.tbBtnImageList.Images.SetKeyName(0, "");
			this.tbBtnImageList.Images.SetKeyName(1, "");
			this.tbBtnImageList.Images.SetKeyName(2, "Zero.bmp");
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
																						 this.refreshMenuItem,
																						 this.continuousRefreshMenuItem});
			this.viewMenuItem.Text = "&View";
			this.languageProvider.SetTranslationID(this.viewMenuItem, "LKEY_26");
			// 
			// refreshMenuItem
			// 
			this.idProvider.SetId(this.refreshMenuItem, "View.Refresh");
			this.refreshMenuItem.Index = 0;
			this.refreshMenuItem.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.refreshMenuItem.Text = "&Refresh";
			this.languageProvider.SetTranslationID(this.refreshMenuItem, "LKEY_31");
			// 
			// continuousRefreshMenuItem
			// 
			this.idProvider.SetId(this.continuousRefreshMenuItem, "View.ContinuousRefresh");
			this.continuousRefreshMenuItem.Index = 1;
			this.continuousRefreshMenuItem.RadioCheck = true;
			this.continuousRefreshMenuItem.Shortcut = System.Windows.Forms.Shortcut.F6;
			this.continuousRefreshMenuItem.Text = "&Continuous Refresh";
			this.languageProvider.SetTranslationID(this.continuousRefreshMenuItem, "LKEY_32");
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
																							 this.zeroAdjustMenuItem});
			this.optionsMenuItem.Text = "&Options";
			this.languageProvider.SetTranslationID(this.optionsMenuItem, "LKEY_46");
			// 
			// zeroAdjustMenuItem
			// 
			this.idProvider.SetId(this.zeroAdjustMenuItem, "Options.ZeroAdjust");
			this.zeroAdjustMenuItem.Index = 0;
			this.zeroAdjustMenuItem.Text = "&Zero Adjust";
			this.languageProvider.SetTranslationID(this.zeroAdjustMenuItem, "LKEY_43");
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
			// toolStrip
			// 
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																					   this.tsBtnRefresh,
																					   this.tsBtnContinuousRefresh,
																					   this.tsBtnZeroAdjust});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(682, 25);
			this.toolStrip.TabIndex = 3;
			this.toolStrip.Text = "toolStrip1";
			// 
			// tsBtnRefresh
			// 
			this.tsBtnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBtnRefresh.Image = ((System.Drawing.Image)(RaltaLia.Instruments.LVAmVoltmeter.Properties.Resources.refresh));
			this.tsBtnRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsBtnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnRefresh.Name = "tsBtnRefresh";
			this.tsBtnRefresh.Size = new System.Drawing.Size(23, 22);
			this.tsBtnRefresh.Tag = "View.Refresh";
			this.tsBtnRefresh.Text = "Refresh";
			this.tsBtnRefresh.Click += new System.EventHandler(this.OnToolstripButtonClick);
			// 
			// tsBtnContinuousRefresh
			// 
			this.tsBtnContinuousRefresh.CheckOnClick = true;
			this.tsBtnContinuousRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBtnContinuousRefresh.Image = ((System.Drawing.Image)(RaltaLia.Instruments.LVAmVoltmeter.Properties.Resources.cont_refresh));
			this.tsBtnContinuousRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsBtnContinuousRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnContinuousRefresh.Name = "tsBtnContinuousRefresh";
			this.tsBtnContinuousRefresh.Size = new System.Drawing.Size(23, 22);
			this.tsBtnContinuousRefresh.Tag = "View.ContinuousRefresh";
			this.tsBtnContinuousRefresh.Text = "Continuous Refresh";
			this.tsBtnContinuousRefresh.Click += new System.EventHandler(this.OnToolstripButtonClick);
			// 
			// tsBtnZeroAdjust
			// 
			this.tsBtnZeroAdjust.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBtnZeroAdjust.Enabled = false;
			this.tsBtnZeroAdjust.Image = ((System.Drawing.Image)(RaltaLia.Instruments.LVAmVoltmeter.Properties.Resources.Zero));
			this.tsBtnZeroAdjust.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsBtnZeroAdjust.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnZeroAdjust.Name = "tsBtnZeroAdjust";
			this.tsBtnZeroAdjust.Size = new System.Drawing.Size(23, 22);
			this.tsBtnZeroAdjust.Tag = "Options.ZeroAdjust";
			this.tsBtnZeroAdjust.Text = "Zero Adjust";
			this.tsBtnZeroAdjust.Click += new System.EventHandler(this.OnToolstripButtonClick);
			// 
			// dockPanel
			// 
			this.dockPanel.ActiveAutoHideContent = null;
			this.dockPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
			this.dockPanel.DockTabStatusDocument = false;
			this.dockPanel.DockTabStatusToolWindow = false;
			this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
			this.dockPanel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.dockPanel.Location = new System.Drawing.Point(0, 25);
			this.dockPanel.Name = "dockPanel";
			this.dockPanel.Size = new System.Drawing.Size(682, 237);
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
			this.dockPanel.TabIndex = 5;
			// 
			// LVAmVoltmeterModuleForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(682, 262);
			this.Controls.Add(this.dockPanel);
			this.Controls.Add(this.toolStrip);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpFileName = "PinDiodeBias0.chm";
			this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\\\Zallevia Didactic\\\\Helps\\\\PinDiodeBias0.chm";
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.Name = "LVAmVoltmeterModuleForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "PIN Diode Bias";
			this.languageProvider.SetTranslationID(this, "LKEY_24");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.Load += new System.EventHandler(this.OnLoad);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
