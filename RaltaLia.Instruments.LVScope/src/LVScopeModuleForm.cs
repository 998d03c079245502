/*
 * Hosts the oscilloscope's window. Menu and toolbar commands both reach ProcessCommand as string
 * ids, which toggles the settings panel, opens the colour dialog or writes the Run setting.
 * Initialize runs on Load, once LVScope.GetApp() is available; it docks the settings panel and the
 * display and subscribes to the settings' Changed event. UpdateData receives captures off the UI
 * thread and marshals them to it for drawing. While running, each shown capture sets Run to 1
 * again to ask for the next one. Any setting change redraws the readouts through RefreshDisplay.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.LVScope
{
	/// <summary>
	/// The oscilloscope's window: menu, toolbar (Run, Stop, Auto Scale), the settings panel on
	/// the left and the display. While running, each capture shown asks for the next one.
	/// </summary>
	public class LVScopeModuleForm : LVModuleForm, ITranslatableContainer
	{
		protected LVScopeGraphicPanel scopeGraphicPanel;
		protected LVScope scope;
		private LVScopeSettingsPanel settingsPanel;
		private LVScopeColorSettingsForm colorSettingsForm;
		/// <summary>
		/// UpdateData shows the smaller of this and nbrAcqPoints, so with the defaults it shows 256
		/// samples of each 512-sample capture.
		/// </summary>
		private int nbrPointsToDisplayed = 256;
		private int nbrAcqPoints = 512;
		/// <summary>
		/// True between Acquisition.Run and Acquisition.Stop; it decides whether a shown capture
		/// writes Run again.
		/// </summary>
		private bool running;

		private LVModuleMenu mainMenu;
		private LVIdPropertyProvider idProvider;
		private LVLanguagePropertyProvider languageProvider;
		private MenuItem settingsMenuItem;
		private LVToolStrip toolStrip;
		private StatusBar statusBar;
		private DockPanel dockPanel;

		public LVScopeModuleForm(IntPtr hParent)
		{
			// This must come first because it creates languageProvider, which the next line
			// registers.
			InitializeComponent();
			LVLanguage.LanguagePropertyProviderHashtable[this] = languageProvider;
			// This runs before Initialize, which hands scopeGraphicPanel to the colour form and
			// docks it, so an override must set that field.
			InitGraphicPanel();
			Win32.SetWindowLong(Handle, Win32.GWW_HWNDPARENT, hParent);
			// Initialize waits for Load because it reads LVScope.GetApp(), which is null before
			// the instrument is created.
			Load += new EventHandler(OnLoad);
		}

		#region Public methods
		/// <summary>
		/// Creates the display; a program gives its own.
		/// </summary>
		public virtual void InitGraphicPanel()
		{
			scopeGraphicPanel = new LVScopeGraphicPanel();
		}

		/// <summary>
		/// Takes the gain (1, 2 or 4) the main program set on a port of the box.
		/// </summary>
		public virtual void SetMWGain(int port, int value)
		{
			scope.Module.SetMWGain(port, value);
			// The main program calls this through the form proxy, so the grid rebuild is posted to
			// the UI thread.
			BeginInvoke(new MethodInvoker(RecreateSettingsModulePanel));
		}

		/// <summary>
		/// Shows the settings again with their current lists.
		/// </summary>
		public void RecreateSettingsModulePanel()
		{
			settingsPanel.RecreateGrid();
			RefreshDisplay();
		}

		public LVScopeColorSettingsForm ColorSettingsForm
		{
			get { return colorSettingsForm; }
		}

		public LVScopeSettingsPanel ScopeSettingsPanel
		{
			get { return settingsPanel; }
		}

		public LVScopeGraphicPanel GraphicPanel
		{
			get { return scopeGraphicPanel; }
		}

		/// <summary>
		/// Number of samples of each channel shown across the screen.
		/// </summary>
		public void SetNbrPointsToDisplayed(int nbr)
		{
			nbrPointsToDisplayed = nbr;
		}

		/// <summary>
		/// Number of samples of each channel in a capture.
		/// </summary>
		public void SetNbrAcqPoints(int nbr)
		{
			nbrAcqPoints = nbr;
		}

		/// <summary>
		/// Shows a capture (called from the acquisition thread); while running, asks for the next.
		/// </summary>
		public void UpdateData(float[] ch1, float[] ch2, float[] extTrig)
		{
			BeginInvoke(new MethodInvoker(delegate
			{
				// Example: 256 shown and 512 acquired gives 256; SetCurve also stops early at a
				// shorter or null array.
				scopeGraphicPanel.SetCurves(ch1, ch2, Math.Min(nbrPointsToDisplayed, nbrAcqPoints));
				RefreshDisplay();
				// running is read on the UI thread when the delegate runs, so a Stop handled
				// before then prevents the next request.
				if (running)
					scope.Module.Settings[(int)LVScopeSettings.Setting.Run].Value = 1;
			}));
		}

		public void ProcessCommand(string id)
		{
			LVCommonSettings settings = scope.Module.Settings;
			switch (id)
			{
				case "File.Close":
					Close();
					break;
				case "View.Settings":
					if (settingsPanel.Visible)
						settingsPanel.Hide();
					else
						settingsPanel.Show();
					break;
				case "View.Colors":
					colorSettingsForm.ShowDialog(this);
					break;
				case "Acquisition.Run":
					// The flag is set before the setting, so the capture this triggers finds
					// running true and asks for the next.
					running = true;
					settings[(int)LVScopeSettings.Setting.Run].Value = 1;
					break;
				case "Acquisition.Stop":
					running = false;
					settings[(int)LVScopeSettings.Setting.Run].Value = 0;
					break;
				case "Acquisition.AutoScale":
					scopeGraphicPanel.DoAutoScale();
					settingsPanel.RecreateGrid();
					break;
				case "Help.Contents":
					Help.ShowHelp(this, mHelpProvider.HelpNamespace);
					break;
			}
			// The status text is refreshed after every id, including unknown ones, which change
			// nothing else.
			statusBar.Text = TextOf(running ? "LKEY_50" : "LKEY_51");
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(typeof(LVScopeModuleForm).Assembly);
		}
		#endregion

		#region Protected methods
		/// <summary>
		/// Docks the settings panel and the display once the oscilloscope exists.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// scope must be set first, because the docking and the subscription below go through
			// scope.Module.
			scope = LVScope.GetApp();
			settingsPanel = new LVScopeSettingsPanel();
			colorSettingsForm = new LVScopeColorSettingsForm(scopeGraphicPanel);
			settingsPanel.Show(dockPanel, DockState.DockLeft);
			scopeGraphicPanel.Show(dockPanel, DockState.Document);
			((LVScopeSettings)scope.Module.Settings).Changed += new EventHandler(OnSettingsChanged);
			statusBar.Text = TextOf("LKEY_51");
			RefreshDisplay();
		}

		protected override void OnMenuItemClick(object sender, EventArgs e)
		{
			ProcessCommand(((LVModuleMenuEventArgs)e).Id);
		}

		protected override void OnMenuPopUp(object sender, EventArgs e)
		{
			settingsMenuItem.Checked = settingsPanel.Visible;
		}
		#endregion

		#region Private methods
		private void OnLoad(object sender, EventArgs e)
		{
			Initialize();
			OnTranslate(this, EventArgs.Empty);
		}

		private void OnToolStripButtonClick(object sender, EventArgs e)
		{
			// Toolbar buttons carry the same ids in Tag as the menu items, so both paths reach
			// ProcessCommand.
			ProcessCommand((string)((ToolStripItem)sender).Tag);
		}

		// A setting changed (from the grid, a command, the main program or a capture).
		private void OnSettingsChanged(object sender, EventArgs e)
		{
			// Changed may be raised on a thread other than the UI thread, so the redraw is
			// marshalled when needed.
			if (InvokeRequired)
				BeginInvoke(new MethodInvoker(RefreshDisplay));
			else
				RefreshDisplay();
		}

		private void RefreshDisplay()
		{
			scopeGraphicPanel.RefreshDisplay(scope.Module.Settings);
		}

		private static string TextOf(string key)
		{
			string text = LVLanguage.GetText(key, typeof(LVScopeModuleForm).Assembly);
			// A missing translation shows the key itself rather than null.
			return text == null ? key : text;
		}

		private MenuItem NewMenuItem(string id, string key, params MenuItem[] items)
		{
			MenuItem item = new MenuItem(key, items);
			idProvider.SetId(item, id);
			languageProvider.SetTranslationID(item, key);
			return item;
		}

		private ToolStripButton NewButton(string id, string key)
		{
			ToolStripButton button = new ToolStripButton(key);
			button.DisplayStyle = ToolStripItemDisplayStyle.Text;
			button.Tag = id;
			button.Click += new EventHandler(OnToolStripButtonClick);
			languageProvider.SetTranslationID(button, key);
			return button;
		}

		private void InitializeComponent()
		{
			idProvider = new LVIdPropertyProvider();
			languageProvider = new LVLanguagePropertyProvider();
			mainMenu = new LVModuleMenu();
			mainMenu.IdProvider = idProvider;
			settingsMenuItem = NewMenuItem("View.Settings", "LKEY_5");
			mainMenu.MenuItems.AddRange(new MenuItem[]
			{
				NewMenuItem("File", "LKEY_2", NewMenuItem("File.Close", "LKEY_3")),
				NewMenuItem("View", "LKEY_4", settingsMenuItem, NewMenuItem("View.Colors", "LKEY_6")),
				NewMenuItem("Acquisition", "LKEY_7", NewMenuItem("Acquisition.Run", "LKEY_8"),
					NewMenuItem("Acquisition.Stop", "LKEY_9"), NewMenuItem("Acquisition.AutoScale", "LKEY_10")),
				NewMenuItem("Help", "LKEY_11", NewMenuItem("Help.Contents", "LKEY_12"))
			});

			toolStrip = new LVToolStrip();
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip.Items.AddRange(new ToolStripItem[]
			{
				NewButton("Acquisition.Run", "LKEY_8"),
				NewButton("Acquisition.Stop", "LKEY_9"),
				NewButton("Acquisition.AutoScale", "LKEY_10")
			});

			statusBar = new StatusBar();
			dockPanel = new DockPanel();
			dockPanel.Dock = DockStyle.Fill;

			SuspendLayout();
			Controls.Add(dockPanel);
			Controls.Add(toolStrip);
			Controls.Add(statusBar);
			ClientSize = new Size(780, 520);
			FormBorderStyle = FormBorderStyle.Sizable;
			IsMdiContainer = true;
			Menu = mainMenu;
			Name = "LVScopeModuleForm";
			ShowInTaskbar = false;
			Text = "Oscilloscope";
			languageProvider.SetTranslationID(this, "LKEY_1");
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
