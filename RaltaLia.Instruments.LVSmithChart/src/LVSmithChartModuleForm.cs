/*
 * Provides a docked Windows Forms window that shows a settings panel beside a Smith chart graphic,
 * dispatches menu and toolbar commands by string id, exports four impedance values as setting and
 * data records, and prints the chart. The constructor that takes a host handle registers
 * translation, makes the host the owner window and creates the about form and the chart. The Load
 * event then docks both panes and fills in the about dialog. One PrintDocument is shared by the
 * print, preview and page setup commands. For each print job, BeginPrint arms a per-page delegate,
 * and PrintPage draws the logo and title, clips the area below them and calls that delegate.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Drawing;
using RaltaLia.Instruments.LVSmithChart.Resources.Translation;

namespace RaltaLia.Instruments.LVSmithChart
{
	public class LVSmithChartModuleForm : RaltaLia.Windows.GuiComponents.LVModuleForm, ITranslatableContainer
	{
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
		private RaltaLia.Windows.Forms.LVIdPropertyProvider idProvider;
		private RaltaLia.Windows.Forms.LVModuleMenu mainMenu;
		private MenuItem fileMenu;
		private MenuItem fileMenuPrint;
		private MenuItem fileMenuPrintPreview;
		private MenuItem fileMenuPrintSetup;
		private MenuItem menuItem9;
		private MenuItem fileMenuClose;
		private MenuItem viewMenu;
		private MenuItem viewMenuSettings;
		private MenuItem helpMenu;
		private MenuItem mMenuItemLogoZallevia;
		private MenuItem helpMenuContents;
		private ToolStrip toolStrip;
		private ToolStripButton printButton;
		private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;

		/// <summary>
		/// Variable nod閑 requise.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private PrintDocument printDocument;

		// Method invokation delegate
		private delegate void PrintInvoker(PrintPageEventArgs e);
		/// <summary>
		/// OnBeginPrint sets this to PrintGraph and OnPrintPage clears it once a page leaves
		/// HasMorePages false. While it is non-null, each PrintPage call invokes it and forces
		/// HasMorePages to true.
		/// </summary>
		private LVSmithChartModuleForm.PrintInvoker printMethods;

		protected LVSmithChartSettingsPanel settingsPanel;
		protected LVAboutForm aboutForm;
		protected LVSmithChartGraphic smithChartGraphic;

		/// <summary>
		/// The print handlers are attached once, here, so every dialog that is given printDocument
		/// renders through OnPrintPage. The about form and the chart are created only by the
		/// hParent constructor, and the Load handler needs the chart to exist.
		/// </summary>
		public LVSmithChartModuleForm()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Form
			//
			InitializeComponent();

			this.printDocument = new PrintDocument();
			this.printDocument.BeginPrint += new PrintEventHandler(this.OnBeginPrint);
			this.printDocument.PrintPage += new PrintPageEventHandler(this.OnPrintPage);
		}

		/// <summary>
		/// Makes the window owned by the host window passed in hParent; the settings panel and the
		/// chart are docked on Load.
		/// </summary>
		public LVSmithChartModuleForm(IntPtr hParent) : this()
		{
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
			mainMenu.EnableItemEvents();
			// base.Initialize() calls the base class version without virtual dispatch. This form's
			// own Initialize override, which docks the panes, runs later from OnLoad.
			base.Initialize();
			// Makes hParent the owner window; releaseParent undoes this by writing zero to the
			// same slot.
			Win32.SetWindowLong(Handle, Win32.GWW_HWNDPARENT, hParent);
			aboutForm = new LVAboutForm();
			smithChartGraphic = new LVSmithChartGraphic();
			Closing += new CancelEventHandler(OnClosing);
		}

		public void ResetSettings()
		{
		}

		/// <summary>
		/// Clears setting and then fills it with four records in a fixed order: real Z, imaginary
		/// Z, SWR and gamma magnitude (keys LKEY_205, 206, 207, 203). GetTableData emits its values
		/// in the same order. Only the first two records carry LKEY_221 in the third field.
		/// instrument receives the runtime type name of the application object.
		/// </summary>
		public void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
		{

            LVRecordSetting record = new LVRecordSetting();
			instrument = LVSmithChart.GetApp().GetType().Name;
			instrumentName = Strings.LKEY_225;
	
			setting.Clear();
			record = new LVRecordSetting(instrument, Strings.LKEY_205, Strings.LKEY_221, "");
			setting.Add(record);
			record = new LVRecordSetting(instrument, Strings.LKEY_206, Strings.LKEY_221, "");
			setting.Add(record);
			record = new LVRecordSetting(instrument, Strings.LKEY_207, "", "");
			setting.Add(record);
			record = new LVRecordSetting(instrument, Strings.LKEY_203, "", ""); 
			setting.Add(record);
		}

		/// <summary>
		/// Clears data and appends one record per value, in the same key order as GetTableSetting.
		/// Each Settings entry is looked up by casting the panel's Setting enum to int. The (float)
		/// cast unboxes, so a Value that is not a boxed float throws InvalidCastException.
		/// </summary>
		public void GetTableData(ref ArrayList data)
		{
			LVSmithChartModule module = LVSmithChart.GetApp().Module;
			string instrument = LVSmithChart.GetApp().GetType().Name;
			LVRecordData record = new LVRecordData();

			data.Clear();
			record = new LVRecordData(instrument, Strings.LKEY_205, (float) module.Settings[(int)LVSmithChartSettingsPanel.Setting.RealZ].Value);
			data.Add(record);
			record = new LVRecordData(instrument, Strings.LKEY_206, (float) module.Settings[(int)LVSmithChartSettingsPanel.Setting.ImagZ].Value);
			data.Add(record);
			record = new LVRecordData(instrument, Strings.LKEY_207, (float) module.Settings[(int)LVSmithChartSettingsPanel.Setting.SWR].Value);
			data.Add(record);
			record = new LVRecordData(instrument, Strings.LKEY_203, (float) module.Settings[(int)LVSmithChartSettingsPanel.Setting.GammaMagn].Value);
			data.Add(record);
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		public LVSmithChartSettingsPanel SmithChartSettingsPanel
		{
			get { return this.settingsPanel; }
		}

		#region ITranslatableContainer Membres
		public void Translate(string language)
		{
			LVLanguage.SetLanguage(language);
		}
		#endregion

		/// <summary>
		/// Runs the base translation first, then refreshes the about dialog text and the print
		/// button tooltip, which the language provider does not cover.
		/// </summary>
		public override void OnTranslate(object sender, EventArgs e)
		{
			base.OnTranslate(sender, e);

			TranslateAboutDialog();

			this.printButton.ToolTipText = Strings.LKEY_228;
		}


		/// <summary>
		/// This method will allow to release the parent window by the instrument in MODAL mode
		/// </summary>
		public void releaseParent()
		{
			Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, (IntPtr)0);
		}

		public void InitEventPropertyGrid()
		{
			LVSmithChartAppSettings appSettings = (LVSmithChartAppSettings)LVSmithChart.GetApp().Settings;
		}

		protected void Home()
		{
			
		}

		#region Appels par les menus et les raccourcis
		/// <summary>
		/// The cast of e sits outside the try block, so a non-menu event argument throws to the
		/// caller. Exceptions raised inside a command are shown in a message box captioned
		/// LKEY_225, and unknown ids are only written to the trace.
		/// </summary>
		protected override void OnMenuItemClick(object sender, EventArgs e)
		{
			string id = ((LVModuleMenuEventArgs) e).Id;
			try
			{
				switch (id)
				{						
					// File
					case "File.Close":
						this.Close();
						break;
					case "File.Print":
						PrintDialog printDialog = new PrintDialog();
						printDialog.Document = this.printDocument;
						// The dialog stores the chosen printer into printDocument, which preview
						// and page setup then reuse.
						if(printDialog.ShowDialog() == DialogResult.OK)
							printDocument.Print();
						break;
					case "File.PrintPreview":
						PrintPreviewDialog previewDialog = new PrintPreviewDialog();
						previewDialog.Document = this.printDocument;
						// One row and one column show a single page at a time.
						previewDialog.PrintPreviewControl.Columns = 1;
						previewDialog.PrintPreviewControl.Rows = 1;
						previewDialog.FormBorderStyle = FormBorderStyle.Sizable;
						// The preview follows the form: it opens maximized if the form is
						// maximized, otherwise at (20, 20) with the form's width and height.
						if(this.WindowState == FormWindowState.Maximized)
							previewDialog.WindowState = FormWindowState.Maximized;
						else
							previewDialog.SetBounds(20, 20, this.Width, this.Height);
						// Mono's preview uses the controller the print dialog left on the document
						// and leaves its own there: it starts from the printer's standard one and
						// gives it back.
						printDocument.PrintController = new StandardPrintController();
						previewDialog.ShowDialog();
						printDocument.PrintController = new StandardPrintController();
						break;						
					case "File.PrintSetup":
						PageSetupDialog pageSetupDialog = new PageSetupDialog();
						// Zero minimum margins with margin editing turned off leave only the paper
						// and orientation choices. The dialog writes those choices back into
						// printDocument.
						pageSetupDialog.MinMargins = new Margins(0, 0, 0, 0);
						pageSetupDialog.AllowMargins = false;
						pageSetupDialog.Document = this.printDocument;
						pageSetupDialog.ShowDialog();
						break;
					// View
					case "View.Settings":
						// The check mark is flipped first, and the panel is shown or hidden only
						// when its state differs from the new check, which keeps the menu and the
						// panel in step.
						this.viewMenuSettings.Checked = !this.viewMenuSettings.Checked;
						if (this.viewMenuSettings.Checked && this.settingsPanel.IsHidden)
							this.settingsPanel.Show();
						else if (!this.viewMenuSettings.Checked && !this.settingsPanel.IsHidden)
							this.settingsPanel.Hide();
						break;
					// Help
					case "Help.Contents":
						Help.ShowHelp(this, mHelpProvider.HelpNamespace);
						break;
					case "Help.About":
						this.aboutForm.ShowDialog();
						break;
					case "RaltaLia.HomePage":
						LVSmithChart.GetApp().OpenBrowser("http://www.vendor.example");
						break;
					case "RaltaLia.TechSupport":
                        LVSmithChart.GetApp().OpenEmailClient("support@vendor.example", null, null, "", "");
						break;
					default:
						Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
						break;
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message, Strings.LKEY_225);
			}						
		}
		#endregion

		#region Instrument handlers
		protected void OnSettingsChanged(object sender, EventArgs args)
		{
		
		}
		#endregion

		#region Toolbar buttons handlers
		/// <summary>
		/// The command id comes from the button's Tag. Only "File.Print" is handled, following the
		/// same path as the menu command, and errors appear in a message box without a caption.
		/// </summary>
		protected void OnToolbarButtonClick(object sender, EventArgs e)
		{
			string id = (string) ((ToolStripButton) sender).Tag;
			try
			{				
				if(id == "File.Print")
				{
					PrintDialog printDialog = new PrintDialog();
					printDialog.Document = this.printDocument;
					if(printDialog.ShowDialog() == DialogResult.OK)
						this.printDocument.Print();
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}
		#endregion

		protected override void OnMenuItemDraw(object sender, EventArgs e)
		{
			string id = ((LVModuleMenuDrawEventArgs) e).Id;

			base.OnMenuItemDraw (sender, e);
		}

		protected void PreviousView()
		{
			
		}

		protected void Zoom()
		{
	
		}

		protected void ZoomWindow()
		{
		}

		/// <summary>
		/// Called from OnLoad. The settings panel is docked on the left and the menu item is
		/// checked, so the first View.Settings click hides it. The chart is shown in the dock panel
		/// after the settings panel and then activated. The panel title is both registered for
		/// later translation under LKEY_113 and set right away.
		/// </summary>
		protected override void Initialize()
		{
			this.settingsPanel = new LVSmithChartSettingsPanel();
			this.settingsPanel.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
			this.languageProvider.SetTranslationID(this.settingsPanel, "LKEY_113");
			this.settingsPanel.Text = LVLanguage.GetText("LKEY_113", Assembly.GetExecutingAssembly());
			this.settingsPanel.Show(this.dockPanel, DockState.DockLeft);
			this.viewMenuSettings.Checked = true;

			LVSmithChartModule module = LVSmithChart.GetApp().Module;
			this.smithChartGraphic.Initialize();
			this.smithChartGraphic.Show(this.dockPanel);
			this.InitEventPropertyGrid();
			this.smithChartGraphic.Activate();
		}

		protected void TranslateAboutDialog()
		{
			// Returns early when the about form or the application object is missing.
			if (this.aboutForm == null || LVSmithChart.GetApp() == null)
				return;

			this.aboutForm.Title = LVLanguage.GetText("LKEY_226", Assembly.GetExecutingAssembly());
			this.aboutForm.SoftName = LVLanguage.GetText("LKEY_227", Assembly.GetExecutingAssembly());

			LVSmithChartAppSettings appSettings = (LVSmithChartAppSettings) ((LVApp) LVSmithChart.GetApp()).Settings;
			this.aboutForm.Version = (string) appSettings[LVSmithChartAppSettings.Setting.Version].Value;
			int fromYear = (int) appSettings[LVSmithChartAppSettings.Setting.FromYear].Value;
			int toYear = (int) appSettings[LVSmithChartAppSettings.Setting.ToYear].Value;
			// A negative FromYear shows only ToYear; otherwise both are joined, e.g. FromYear 5
			// and ToYear 8 give "5, 8". The casts unbox, so the stored values must be a boxed
			// string and boxed ints.
			if (fromYear < 0)
				this.aboutForm.Year = toYear.ToString();
			else
				this.aboutForm.Year = fromYear.ToString() + ", " + toYear.ToString();
		}

		#region InitializeComponent
		/// <summary>
		/// M閠hode requis pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette m閠hode avec l'敵iteur de code.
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LVSmithChartModuleForm));
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.fileMenu = new System.Windows.Forms.MenuItem();
			this.fileMenuPrint = new System.Windows.Forms.MenuItem();
			this.fileMenuPrintPreview = new System.Windows.Forms.MenuItem();
			this.fileMenuPrintSetup = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.fileMenuClose = new System.Windows.Forms.MenuItem();
			this.viewMenu = new System.Windows.Forms.MenuItem();
			this.viewMenuSettings = new System.Windows.Forms.MenuItem();
			this.helpMenu = new System.Windows.Forms.MenuItem();
			this.helpMenuContents = new System.Windows.Forms.MenuItem();
			this.idProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
			this.mMenuItemLogoZallevia = new System.Windows.Forms.MenuItem();
			this.mainMenu = new RaltaLia.Windows.Forms.LVModuleMenu();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.printButton = new System.Windows.Forms.ToolStripButton();
			this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\\\Zallevia Didactic\\\\Helps\\\\ SmithChartMW0.chm";
			// 
			// fileMenu
			// 
			this.idProvider.SetId(this.fileMenu, "File");
			this.fileMenu.Index = 0;
			this.fileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.fileMenuPrint,
																					 this.fileMenuPrintPreview,
																					 this.fileMenuPrintSetup,
																					 this.menuItem9,
																					 this.fileMenuClose});
			this.fileMenu.Text = "File";
			this.languageProvider.SetTranslationID(this.fileMenu, "LKEY_100");
			// 
			// fileMenuPrint
			// 
			this.idProvider.SetId(this.fileMenuPrint, "File.Print");
			this.fileMenuPrint.Index = 0;
			this.fileMenuPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.fileMenuPrint.Text = "Print...";
			this.languageProvider.SetTranslationID(this.fileMenuPrint, "LKEY_101");
			// 
			// fileMenuPrintPreview
			// 
			this.idProvider.SetId(this.fileMenuPrintPreview, "File.PrintPreview");
			this.fileMenuPrintPreview.Index = 1;
			this.fileMenuPrintPreview.Text = "Print Preview";
			this.languageProvider.SetTranslationID(this.fileMenuPrintPreview, "LKEY_102");
			// 
			// fileMenuPrintSetup
			// 
			this.idProvider.SetId(this.fileMenuPrintSetup, "File.PrintSetup");
			this.fileMenuPrintSetup.Index = 2;
			this.fileMenuPrintSetup.Text = "Print Setup...";
			this.languageProvider.SetTranslationID(this.fileMenuPrintSetup, "LKEY_103");
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 3;
			this.menuItem9.Text = "-";
			// 
			// fileMenuClose
			// 
			this.idProvider.SetId(this.fileMenuClose, "File.Close");
			this.fileMenuClose.Index = 4;
			this.fileMenuClose.Text = "Close";
			this.languageProvider.SetTranslationID(this.fileMenuClose, "LKEY_104");
			// 
			// viewMenu
			// 
			this.idProvider.SetId(this.viewMenu, "View");
			this.viewMenu.Index = 1;
			this.viewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.viewMenuSettings});
			this.viewMenu.Text = "View";
			this.languageProvider.SetTranslationID(this.viewMenu, "LKEY_105");
			// 
			// viewMenuSettings
			// 
			this.idProvider.SetId(this.viewMenuSettings, "View.Settings");
			this.viewMenuSettings.Index = 0;
			this.viewMenuSettings.Text = "Settings";
			this.languageProvider.SetTranslationID(this.viewMenuSettings, "LKEY_106");
			// 
			// helpMenu
			// 
			this.idProvider.SetId(this.helpMenu, "Help");
			this.helpMenu.Index = 2;
			this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.helpMenuContents});
			this.helpMenu.Text = "Help";
			this.languageProvider.SetTranslationID(this.helpMenu, "LKEY_107");
			// 
			// helpMenuContents
			// 
			this.idProvider.SetId(this.helpMenuContents, "Help.Contents");
			this.helpMenuContents.Index = 0;
			this.helpMenuContents.Text = "Contents and Index";
			this.languageProvider.SetTranslationID(this.helpMenuContents, "LKEY_108");
			// 
			// mMenuItemLogoZallevia
			// 
			this.idProvider.SetId(this.mMenuItemLogoZallevia, "LogoZallevia");
			this.mMenuItemLogoZallevia.Index = 3;
			this.mMenuItemLogoZallevia.OwnerDraw = true;
			this.mMenuItemLogoZallevia.Text = "A";
			// 
			// mainMenu
			// 
			this.mainMenu.IdProvider = this.idProvider;
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.fileMenu,
																					 this.viewMenu,
																					 this.helpMenu,
																					 this.mMenuItemLogoZallevia});
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																					   this.printButton});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(777, 25);
			this.toolStrip.TabIndex = 0;
			this.toolStrip.Text = "Main Toolbar";
			// 
			// printButton
			// 
			this.printButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.printButton.Image = ((System.Drawing.Image)(RaltaLia.Instruments.LVSmithChart.Properties.Resources.Print));
			this.printButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.printButton.Name = "printButton";
			this.printButton.Size = new System.Drawing.Size(23, 22);
			this.printButton.Tag = "File.Print";
			this.printButton.Text = "Print";
			this.printButton.Click += new System.EventHandler(this.OnToolbarButtonClick);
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
			this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
			this.dockPanel.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.dockPanel.Location = new System.Drawing.Point(0, 25);
			this.dockPanel.Name = "dockPanel";
			this.dockPanel.Size = new System.Drawing.Size(777, 520);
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
			this.dockPanel.TabIndex = 1;
			// 
			// LVSmithChartModuleForm
			// 
			this.ClientSize = new System.Drawing.Size(777, 545);
			this.Controls.Add(this.dockPanel);
			this.Controls.Add(this.toolStrip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.HelpFileName = "SmithChartMW0.chm";
			this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\\\Zallevia Didactic\\\\Helps\\\\ SmithChartMW0.chm";
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu;
			this.Name = "LVSmithChartModuleForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Smith Chart";
			this.languageProvider.SetTranslationID(this, "LKEY_225");
			this.Load += new System.EventHandler(this.OnLoad);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Performs the docking work that needs a created window, then the first about dialog fill.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			this.Initialize();

			this.TranslateAboutDialog();
		}

		/// <summary>
		/// The close is never cancelled; activation and keyboard focus are handed back to the host
		/// window that the application reports.
		/// </summary>
		private void OnClosing(object sender, CancelEventArgs e)
		{
			LVApp app = LVSmithChart.GetApp();
			Win32.SetActiveWindow(app.GetWndParent().ToInt32());
			Win32.SetFocus(app.GetWndParent().ToInt32());
		}


		/// <summary>
		/// Bounds start at the margin corner shifted by the hard margins. Width loses twice the
		/// left hard margin, while height loses the top hard margin only once. For example,
		/// MarginBounds (100, 100, 650, 900) with hard margins left 20 and top 15 gives (120, 115,
		/// 610, 885). The printer branch sizes from MarginBounds, and the preview branch sizes from
		/// the visible area.
		/// </summary>
		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			string title = LVLanguage.GetText("LKEY_225", Assembly.GetExecutingAssembly());
			StringFormat stringFormat = new StringFormat();
			RectangleF bounds;
			Font titleFont = new Font("Arial", 12, FontStyle.Bold);
			SolidBrush titleBrush = new SolidBrush(Color.Black);
			PrinterBounds printerBounds = new PrinterBounds(e);
			// Mono's printer graphics has an empty VisibleClipBounds: the page is then its
			// printable area (Windows gives that area as VisibleClipBounds).
			SizeF visibleSize = e.Graphics.VisibleClipBounds.IsEmpty ? e.PageBounds.Size : e.Graphics.VisibleClipBounds.Size;
			
			// Get printer bounds
			if(e.Graphics.VisibleClipBounds.Width > e.PageBounds.Width ||
				e.Graphics.VisibleClipBounds.Height > e.PageBounds.Height)
				bounds = new RectangleF(
					e.MarginBounds.Left + printerBounds.HardMarginLeft,
					e.MarginBounds.Top + printerBounds.HardMarginTop,
					e.MarginBounds.Width - 2 * printerBounds.HardMarginLeft,
					e.MarginBounds.Height - printerBounds.HardMarginTop);
			else	// Preview
				bounds = new RectangleF(
					e.MarginBounds.Left + printerBounds.HardMarginLeft,
					e.MarginBounds.Top + printerBounds.HardMarginTop,
					visibleSize.Width - 2 * printerBounds.HardMarginLeft,
					visibleSize.Height - printerBounds.HardMarginTop);

			// Draw logo in upper right corner
			Image logo = RaltaLia.Windows.GuiComponents.Properties.Resources.zalleviaLogo;
			// Integer division: logo.Width / logo.Height is computed in int before widening, so a
			// 300x100 logo gives 3 but a 250x100 logo also gives 2, and a logo taller than wide
			// gives 0, making 150 / logoAspectRatio infinite.
			float logoAspectRatio = logo.Width / logo.Height;
			float LogoHeight = 150 / logoAspectRatio;
			// The x position subtracts the bitmap's own pixel width from the bounds width, whereas
			// the logo is drawn 150 units wide.
			e.Graphics.DrawImage(logo, bounds.Width - logo.Width, 25, 150, 150 / logoAspectRatio);
			// Draw title centered horizontaly
			if(title.Length > 0)
				e.Graphics.DrawString(title, titleFont, titleBrush,
					bounds.Left + (bounds.Width - e.Graphics.MeasureString(title, titleFont).Width) / 2,
					bounds.Top + 25);
				
			// The chart area is the bounds height minus the logo height. The clip below starts 20
			// units lower than the logo height, and all of its edges are truncated to int.
			float height = bounds.Height - LogoHeight;
			float width = bounds.Width;
			
			// Saving a container lets EndContainer undo any clip or transform left by the print
			// delegate.
			System.Drawing.Drawing2D.GraphicsContainer previousState = e.Graphics.BeginContainer();
			
			e.Graphics.Clip = new Region(new RectangleF(
				(int) bounds.Left,
				(int) (bounds.Top + (int) LogoHeight + 20),
				(int) width,
				(int) height));

			if(this.printMethods != null)
			{
				// Control.Invoke runs the delegate synchronously on the form's thread. PrintGraph
				// always sets HasMorePages to false, so the delegate is cleared after the first
				// page and the job is one page long.
				this.Invoke(this.printMethods, new object[] {e});
				if(!e.HasMorePages)
					printMethods = null;

				if(this.printMethods != null)
					e.HasMorePages = true;
			}

			e.Graphics.ResetTransform();
			e.Graphics.EndContainer(previousState);
			e.Graphics.ResetClip();
		}


		private void OnBeginPrint(object sender, PrintEventArgs e)
		{
			// Re-arming here for every job lets a preview followed by a print each render a page.
			printMethods = new LVSmithChartModuleForm.PrintInvoker(PrintGraph);

			// Deal with events (e.g., refreshing method)
			Application.DoEvents();
		}

		private void PrintGraph(PrintPageEventArgs e)
		{
			e.Graphics.ResetTransform();
			// After ResetTransform, VisibleClipBounds is the clip region that OnPrintPage set
			// below the logo. The chart's origin therefore lands 70 units right of and 100 units
			// below that region's corner.
			e.Graphics.TranslateTransform(e.Graphics.VisibleClipBounds.Left + 70, e.Graphics.VisibleClipBounds.Top + 100);
			this.smithChartGraphic.Print(e.Graphics);
			e.HasMorePages = false;
		}
	}
}
