/*
 * Keeps the trainer's memory on screen as one editable row of bytes. ReadMemory gets bytes from
 * the current module's Download and passes them to ShowData. ShowData numbers the cells from the
 * StartAddress setting. WriteMemory reads the row back through GetData and sends it with Upload.
 * Bytes opened from a file also go through ShowData, and the table's own write button takes the
 * same path as the menu item.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.LV91017Editor
{
	/// <summary>
	/// Editor window: reads the trainer's memory, shows it as bytes from the StartAddress setting
	/// in a ByteTableForm (which also edits, opens and saves them) and writes them back.
	/// </summary>
	public class LV91017EditorModuleForm : LVModuleForm, ITranslatableContainer
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem fileMenu;
		private System.Windows.Forms.MenuItem fileMenuExit;
		private System.Windows.Forms.MenuItem trainerMenu;
		private System.Windows.Forms.MenuItem trainerMenuRead;
		private System.Windows.Forms.MenuItem trainerMenuWrite;
		private System.Windows.Forms.MenuItem toolsMenu;
		private System.Windows.Forms.MenuItem toolsMenuOptions;
		private System.Windows.Forms.MenuItem helpMenu;
		private System.Windows.Forms.MenuItem helpMenuTopics;
		private System.Windows.Forms.MenuItem helpMenuAbout;
		private RaltaLia.Windows.GuiComponents.ByteTableForm byteTable;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
		/// <summary>
		/// Created on the first Options click and kept for later clicks; disposed with this form if
		/// it was ever created.
		/// </summary>
		private LV91017OptionsForm mOptionsForm;

		public LV91017EditorModuleForm()
		{
			InitializeComponent();
			Icon = new System.Drawing.Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("RaltaLia.LV91017Editor.Resources.App.ico"));
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);
			OnTranslate(this, EventArgs.Empty);
		}

		/// <summary>
		/// The module that holds the serial link (its form field is protected).
		/// </summary>
		protected LV91017EditorModule Module
		{
			// The cast throws InvalidCastException when the application's current module is of
			// another type.
			get { return (LV91017EditorModule)LV91017Editor.GetApp().CurrentModule; }
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Shows the bytes in the table, the first at the StartAddress setting (hex).
		/// </summary>
		public void ShowData(byte[] data)
		{
			int[] values = new int[data.Length];
			for (int i = 0; i < data.Length; i++)
				values[i] = data[i];
			// The setting holds hex text: "8000" gives FirstIndex 32768. Text that is not hex
			// throws FormatException here.
			byteTable.Table.FirstIndex = Convert.ToInt32((string)LV91017Editor.GetApp().Settings[(int)LV91017Settings.Setting.StartAddress].Value, 16);
			byteTable.StoreData(values);
			byteTable.Table.ResizeTable();
		}

		/// <summary>
		/// The bytes in the table as edited, read in the table's display base.
		/// </summary>
		public byte[] GetData()
		{
			// Only the first row is read. An empty table gives an empty array, which WriteMemory
			// reports instead of uploading.
			if (byteTable.Table.Data.Count == 0)
				return new byte[0];
			ArrayList row = (ArrayList)byteTable.Table.Data[0];
			byte[] data = new byte[row.Count];
			for (int i = 0; i < row.Count; i++)
				data[i] = Convert.ToByte(row[i].ToString(), (int)byteTable.DisplayBase);
			return data;
		}

		/// <summary>
		/// Reads the trainer's memory; an empty reply (no answer before the time-out) is reported.
		/// </summary>
		public void ReadMemory()
		{
			// Download runs on the UI thread, so the window does not respond until it returns.
			Cursor = Cursors.WaitCursor;
			byte[] data = Module.Download();
			Cursor = Cursors.Default;
			// When nothing was received, the table keeps the bytes it already showed.
			if (data.Length == 0)
				MessageBox.Show(this, GetText("LKEY_22"), GetText("LKEY_23"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			else
				ShowData(data);
		}

		/// <summary>
		/// Writes the table's bytes to the trainer.
		/// </summary>
		public void WriteMemory()
		{
			byte[] data;
			try
			{
				data = GetData();
			}
			catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException)
			{
				// One bad cell stops the whole write, so nothing is sent.
				MessageBox.Show(this, GetText("LKEY_27"), GetText("LKEY_26"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (data.Length == 0)
			{
				MessageBox.Show(this, GetText("LKEY_25"), GetText("LKEY_26"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			Cursor = Cursors.WaitCursor;
			// Upload receives the whole row at once, starting from its first cell.
			Module.Upload(data);
			Cursor = Cursors.Default;
		}

		private string GetText(string key)
		{
			return LVLanguage.GetText(key, Assembly.GetExecutingAssembly());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
				byteTable.Dispose();
				// Nothing else in this form disposes the options form, so it is disposed here.
				if (mOptionsForm != null)
					mOptionsForm.Dispose();
			}
			base.Dispose(disposing);
		}

		#region handlers

		private void OnExitClick(object sender, EventArgs e)
		{
			Close();
		}

		private void OnReadClick(object sender, EventArgs e)
		{
			ReadMemory();
		}

		private void OnWriteClick(object sender, EventArgs e)
		{
			WriteMemory();
		}

		private void OnOpenFile(object sender, EventArgs e)
		{
			// Bytes loaded by the table from a file are numbered from the StartAddress setting,
			// just like bytes read from the trainer.
			ShowData(byteTable.OpenedData);
		}

		private void OnOptionsClick(object sender, EventArgs e)
		{
			// The options form only hides when closed, so one instance is shown again.
			if (mOptionsForm == null)
				mOptionsForm = new LV91017OptionsForm();
			mOptionsForm.Show(this);
		}

		private void OnHelpTopicsClick(object sender, EventArgs e)
		{
			Help.ShowHelp(this, mHelpProvider.HelpNamespace);
		}

		private void OnAboutClick(object sender, EventArgs e)
		{
			LVCommonSettings settings = LV91017Editor.GetApp().Settings;
			using (LVAboutForm about = new LVAboutForm())
			{
				// Removes the menu's accelerator sign and ellipsis: "&About..." becomes "About".
				about.Title = helpMenuAbout.Text.Replace("&", "").Replace("...", "");
				about.SoftName = Text;
				about.Version = settings[(int)LV91017Settings.Setting.Version].Value.ToString();
				about.Year = settings[(int)LV91017Settings.Setting.ToYear].Value.ToString();
				about.ShowDialog(this);
			}
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// The byte table is a form with TopLevel false, added as a child control that fills the
		/// client area.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.fileMenu = new System.Windows.Forms.MenuItem();
			this.fileMenuExit = new System.Windows.Forms.MenuItem();
			this.trainerMenu = new System.Windows.Forms.MenuItem();
			this.trainerMenuRead = new System.Windows.Forms.MenuItem();
			this.trainerMenuWrite = new System.Windows.Forms.MenuItem();
			this.toolsMenu = new System.Windows.Forms.MenuItem();
			this.toolsMenuOptions = new System.Windows.Forms.MenuItem();
			this.helpMenu = new System.Windows.Forms.MenuItem();
			this.helpMenuTopics = new System.Windows.Forms.MenuItem();
			this.helpMenuAbout = new System.Windows.Forms.MenuItem();
			this.byteTable = new RaltaLia.Windows.GuiComponents.ByteTableForm();
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.fileMenu,
			this.trainerMenu,
			this.toolsMenu,
			this.helpMenu});
			// 
			// fileMenu
			// 
			this.fileMenu.Index = 0;
			this.fileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.fileMenuExit});
			this.fileMenu.Text = "&File";
			this.languageProvider.SetTranslationID(this.fileMenu, "LKEY_1");
			this.fileMenuExit.Index = 0;
			this.fileMenuExit.Text = "E&xit";
			this.fileMenuExit.Click += new System.EventHandler(this.OnExitClick);
			this.languageProvider.SetTranslationID(this.fileMenuExit, "LKEY_2");
			// 
			// trainerMenu
			// 
			this.trainerMenu.Index = 1;
			this.trainerMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.trainerMenuRead,
			this.trainerMenuWrite});
			this.trainerMenu.Text = "&Trainer";
			this.languageProvider.SetTranslationID(this.trainerMenu, "LKEY_3");
			this.trainerMenuRead.Index = 0;
			this.trainerMenuRead.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.trainerMenuRead.Text = "&Read memory";
			this.trainerMenuRead.Click += new System.EventHandler(this.OnReadClick);
			this.languageProvider.SetTranslationID(this.trainerMenuRead, "LKEY_4");
			this.trainerMenuWrite.Index = 1;
			this.trainerMenuWrite.Shortcut = System.Windows.Forms.Shortcut.F6;
			this.trainerMenuWrite.Text = "&Write memory";
			this.trainerMenuWrite.Click += new System.EventHandler(this.OnWriteClick);
			this.languageProvider.SetTranslationID(this.trainerMenuWrite, "LKEY_5");
			// 
			// toolsMenu
			// 
			this.toolsMenu.Index = 2;
			this.toolsMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.toolsMenuOptions});
			this.toolsMenu.Text = "T&ools";
			this.languageProvider.SetTranslationID(this.toolsMenu, "LKEY_6");
			this.toolsMenuOptions.Index = 0;
			this.toolsMenuOptions.Text = "&Options...";
			this.toolsMenuOptions.Click += new System.EventHandler(this.OnOptionsClick);
			this.languageProvider.SetTranslationID(this.toolsMenuOptions, "LKEY_7");
			// 
			// helpMenu
			// 
			this.helpMenu.Index = 3;
			this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.helpMenuTopics,
			this.helpMenuAbout});
			this.helpMenu.Text = "&Help";
			this.languageProvider.SetTranslationID(this.helpMenu, "LKEY_8");
			this.helpMenuTopics.Index = 0;
			this.helpMenuTopics.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.helpMenuTopics.Text = "&Help Topics";
			this.helpMenuTopics.Click += new System.EventHandler(this.OnHelpTopicsClick);
			this.languageProvider.SetTranslationID(this.helpMenuTopics, "LKEY_9");
			this.helpMenuAbout.Index = 1;
			this.helpMenuAbout.Text = "&About...";
			this.helpMenuAbout.Click += new System.EventHandler(this.OnAboutClick);
			this.languageProvider.SetTranslationID(this.helpMenuAbout, "LKEY_10");
			// 
			// byteTable: the table window shown inside this one; its buttons open, save and write
			// 
			this.byteTable.TopLevel = false;
			this.byteTable.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.byteTable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.byteTable.DataReadOnly = false;
			this.byteTable.VariableName = "Memory";
			this.byteTable.OpenFile += new System.EventHandler(this.OnOpenFile);
			this.byteTable.WriteData += new System.EventHandler(this.OnWriteClick);
			this.byteTable.Visible = true;
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LV32bitsuPEditor0.chm";
			// 
			// LV91017EditorModuleForm
			// 
			this.ClientSize = new System.Drawing.Size(640, 400);
			this.Controls.Add(this.byteTable);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.HelpFileName = "LV32bitsuPEditor0.chm";
			this.Menu = this.mainMenu;
			this.Name = "LV91017EditorModuleForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "LV91017 Editor";
			this.languageProvider.SetTranslationID(this, "LKEY_21");
			this.ResumeLayout(false);
		}
		#endregion
	}
}
