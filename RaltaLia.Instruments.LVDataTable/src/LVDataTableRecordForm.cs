/*
 * A dialog that lets the user choose, instrument by instrument, which record settings are enabled.
 * Three stores are kept aligned by index: the instrument ids, the per-instrument lists of
 * LVRecordSetting, and the sorted combo box of instrument names. Choosing an instrument fills the
 * checked list view from its settings, and each check change writes Enabled back into them.
 * Deserialize loads the settings lists from an LVDataTableSerializable and sets openingFile, so
 * the AddInstrument calls that follow keep those loaded lists instead of the ones passed in.
 * Serialize copies the lists back out, and the column lookups search every setting by ColNumber.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Instruments.LVDataTable.Resources.Translation;

namespace RaltaLia.Instruments.LVDataTable
{
	/// <summary>
	/// Description résumée de LVDataTableRecordForm.
	/// </summary>
	public class LVDataTableRecordForm : RaltaLia.Windows.GuiComponents.LVModuleForm
	{
		private LVGroupBox SettingsGroupBox;
		private LVListView settingsListView;
		private LVButton btnOk;
		private LVComboBox instrumentComboBox;
		private LVButton btnCancel;
		/// <summary>
		/// Instrument ids, one per combo box item and at the same index, so a combo box index can
		/// index this list and instSettings.
		/// </summary>
		private ArrayList instruments;
		private LVLanguagePropertyProvider languageProvider;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// One ArrayList of LVRecordSetting for each instrument, at the same index as in
		/// instruments.
		/// </summary>
		private ArrayList instSettings;
		private LVButton btnSelectAll;
		private LVButton btnSelectNone;
		private LVGroupBox selectGroupBox;
		private LVCheckBox timeDataCheckBox;
		private LVGroupBox recordGroupBox;
		/// <summary>
		/// True after Deserialize loaded at least one instrument. While it is set, AddInstrument
		/// keeps the loaded settings instead of copying the ones passed in.
		/// </summary>
		private bool openingFile;

		public LVDataTableRecordForm()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			instruments = new ArrayList ();
			instSettings = new ArrayList ();

			SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
		}

		~LVDataTableRecordForm()
		{
		}

		/// <summary>
		/// Empties all three parallel stores together so their indexes stay aligned.
		/// </summary>
		public void ClearInstruments ()
		{
			instruments.Clear ();
			instSettings.Clear ();
			instrumentComboBox.Items.Clear ();
		}

		public int GetInstrumentCount ()
		{
			return instruments.Count;
		}
		
		public void EndOpening ()
		{
			openingFile = false;
		}

		/// <summary>
		/// Adds an instrument at its sorted position and keeps its settings at the same index in
		/// instSettings.
		/// </summary>
		public void AddInstrument (string instrument, 
			string instrumentName,
			ArrayList settings)
		{
			ArrayList instSet = new ArrayList ();

			// Removing existing instrument
			for (int i = 0; i < instruments.Count; i++)
			{
				// An instrument id that is already listed is removed first, so the new call
				// replaces it.
				if ((String)(instruments[i]) == instrument)
				{
					RemoveInstrument (instrument);
				}
			}

			// The combo box is Sorted, so the name lands at its alphabetical place. With "A" and
			// "C" listed, adding "B" puts it at index 1.
			instrumentComboBox.Items.Add (instrumentName);

			//Insert instrument in the sorted list
			int index = 0;
			// Finds where the sorted combo box put the name (the last match if names repeat), so
			// the id goes to the same index.
			for (int i = 0; i < instrumentComboBox.Items.Count; i++)
				if (instrumentComboBox.Items[i].ToString () == instrumentName)
					index = i;
			instruments.Insert (index, instrument);

			// instSet of the next instrument is empty so create it as it
			// was the first item
			if (!openingFile)
			{
				// Copies the references into a new list. The list then belongs to this form, while
				// the LVRecordSetting objects stay shared with the caller.
				for (int i = 0; i < settings.Count;	i++)
				{
					instSet.Add (settings[i]);
				}
				instSettings.Insert (index, instSet);
			}
			else
			{
				// While opening, the passed settings are ignored because Deserialize already
				// filled instSettings. Once as many instruments have been added as lists were
				// loaded, opening ends and later adds copy their settings again.
				if (instruments.Count == instSettings.Count)
				{
					openingFile = false;
				}
			}
		}

		/// <summary>
		/// Uses the last matching index and does nothing when the id is not listed.
		/// </summary>
		public void RemoveInstrument (string instrument)
		{
			int instIndex = -1;

			for (int i = 0; i < instruments.Count; i++)
			{
				if ((String)(instruments[i]) == instrument)
				{
					instIndex = i;
				}
			}

			if (instIndex != -1)
			{
				// Selecting the instrument reloads the list view with its settings. Unchecking
				// each row then goes through OnItemCheck, so every setting of the removed
				// instrument ends up with Enabled false before the lists drop it.
				instrumentComboBox.SelectedIndex = instIndex;

				for (int i = 0; i < settingsListView.Items.Count; i++)
				{
					settingsListView.Items[i].Checked = false;
				}

				instruments.RemoveAt (instIndex);
				instSettings.RemoveAt (instIndex);
				instrumentComboBox.Items.RemoveAt (instIndex);
			}
		}

		/// <summary>
		/// Returns the live list, not a copy, so changes made by the caller change this form's
		/// state.
		/// </summary>
		public ArrayList GetSettingsToRecord ()
		{
			return instSettings;
		}

		/// <summary>
		/// Rebuilds instSettings with one LVRecordSetting per [i][j] entry. The instrument ids and
		/// the combo box are not touched here; later AddInstrument calls fill them while
		/// openingFile is set.
		/// </summary>
		public void Deserialize (LVDataTableSerializable serializedInstrument)
		{
			instSettings = new ArrayList ();
			LVRecordSetting recordSetting;

			for (int i = 0; i < serializedInstrument.getNbInstrument (); i++)
			{
				ArrayList instrumentSettings;

				instrumentSettings = new ArrayList ();
				recordSetting = new LVRecordSetting ();

				for (int j = 0; j < serializedInstrument.getNbSetting (i); j++)
				{
					recordSetting = new LVRecordSetting ();

					recordSetting.Instrument = serializedInstrument.getInstrument (i, j);
					recordSetting.Item = serializedInstrument.getItem (i, j);
					recordSetting.Mode = serializedInstrument.getMode (i, j);
					recordSetting.Unit = serializedInstrument.getUnit (i, j);
					recordSetting.Description = serializedInstrument.getDescription (i, j);
					recordSetting.ColNumber = serializedInstrument.getColNumber (i, j);
					recordSetting.Enabled = serializedInstrument.getEnabled (i, j);
					recordSetting.Input = serializedInstrument.getInput (i, j);

					instrumentSettings.Add (recordSetting);
				}
				instSettings.Add (instrumentSettings);
			}

			// An empty load leaves openingFile false, so AddInstrument stays in its normal mode.
			openingFile = instSettings.Count > 0;
		}

		public void Serialize (ref LVDataTableSerializable serializedInstrument)
		{
			// Must come first because it allocates the outer arrays. setNbSetting then allocates
			// each instrument's inner arrays before its fields are written.
			serializedInstrument.setNbInstrument (this.instSettings.Count);

			for (int i = 0; i < instSettings.Count; i++)
			{
				serializedInstrument.setNbSetting (i, ((ArrayList)instSettings[i]).Count);

				for (int j = 0; j < ((ArrayList)instSettings[i]).Count; j++)
				{
					serializedInstrument.setInstrument (i, j, ((LVRecordSetting)((ArrayList)instSettings[i])[j]).Instrument);
					serializedInstrument.setItem (i, j, ((LVRecordSetting)((ArrayList)instSettings[i])[j]).Item);
					serializedInstrument.setMode (i, j, ((LVRecordSetting)((ArrayList)instSettings[i])[j]).Mode);
					serializedInstrument.setUnit (i, j, ((LVRecordSetting)((ArrayList)instSettings[i])[j]).Unit);
					serializedInstrument.setDescription (i, j, ((LVRecordSetting)((ArrayList)instSettings[i])[j]).Description);
					serializedInstrument.setColNumber (i, j, ((LVRecordSetting)((ArrayList)instSettings[i])[j]).ColNumber);
					serializedInstrument.setEnabled (i, j, ((LVRecordSetting)((ArrayList)instSettings[i])[j]).Enabled);
					serializedInstrument.setInput (i, j, ((LVRecordSetting)((ArrayList)instSettings[i])[j]).Input);
				}
			}
		}

		/// <summary>
		/// Both indexes are positions in instSettings; an index out of range throws from ArrayList.
		/// </summary>
		public void SetColNumber (int instrumentIndex, int settingIndex, int colNumber)
		{
			((LVRecordSetting)((ArrayList)instSettings[instrumentIndex])[settingIndex]).ColNumber = colNumber;
		}

		/// <summary>
		/// Sets every setting's ColNumber to -1.
		/// </summary>
		public void ResetAllColNumber ()
		{
			for (int i = 0; i < instSettings.Count; i++)
			{
				ArrayList settings = (ArrayList)(instSettings[i]);
				for (int j = 0; j < settings.Count; j++)
				{
					((LVRecordSetting)settings[j]).ColNumber = -1;
				}	
			}
		}

		/// <summary>
		/// Returns the id of the first instrument owning a setting with this column number, or ""
		/// when none has it. This relies on instruments and instSettings sharing indexes.
		/// </summary>
		public string GetInstrument (int colNumber)
		{
			for (int i = 0; i < instSettings.Count; i++)
			{
				ArrayList settings = (ArrayList)instSettings[i];

				for (int j = 0; j < settings.Count; j++)
				{
					if (((LVRecordSetting)settings[j]).ColNumber == colNumber)
					{
						return (String)instruments[i];
					}
				}
			}

			return "";
		}

		/// <summary>
		/// Returns the first setting with this column number. When none matches, it returns a new
		/// LVRecordSetting built from four empty strings rather than null.
		/// </summary>
		public LVRecordSetting GetRecordSetting (int colNumber)
		{
			for (int i = 0; i < instSettings.Count; i++)
			{
				ArrayList settings = (ArrayList)instSettings[i];

                int index = 0;
				while (index < settings.Count)
				{
                    LVRecordSetting recordSetting = (LVRecordSetting)settings[index];
					if (recordSetting.ColNumber == colNumber) 
					{
						return recordSetting;
					}
					index ++;
				}
			}

			// colNumber not found
			LVRecordSetting recordSettingNull = new LVRecordSetting ("", "", "", "");
			return recordSettingNull;
		}

		/// <summary>
		/// Unlike the lookups, this updates every setting that has the column number, not only the
		/// first.
		/// </summary>
		public void SetItem (string item, int colNumber)
		{
			for (int i = 0; i < instSettings.Count; i++)
			{
				ArrayList settings = (ArrayList)instSettings[i];

				int index = 0;
				while (index < settings.Count)
				{
					LVRecordSetting recordSetting = (LVRecordSetting)settings[index];
					if (recordSetting.ColNumber == colNumber) 
					{
						recordSetting.Item = item;
					}
					index ++;
				}
			}
		}

		/// <summary>
		/// Like SetItem, this changes the unit of every setting with the column number.
		/// </summary>
		public void SetUnit (string unit, int colNumber)
		{
			for (int i = 0; i < instSettings.Count; i++)
			{
				ArrayList settings = (ArrayList)instSettings[i];

				int index = 0;
				while (index < settings.Count)
				{
					LVRecordSetting recordSetting = (LVRecordSetting)settings[index];
					if (recordSetting.ColNumber == colNumber) 
					{
						recordSetting.Unit = unit;
					}
					index ++;
				}
			}
		}

		/// <summary>
		/// Resource manager for this assembly's translation strings.
		/// </summary>
		public System.Resources.ResourceManager GetRessMgr ()
		{
			return LVLanguage.GetTranslateResManager (System.Reflection.Assembly.GetExecutingAssembly ());
		}

		public void Translate (string language)
		{
			LVLanguage.SetLanguage (language);
		}

		/// <summary>
		/// After the base translation, sets each control's Text from the Strings resources through
		/// LVThreadSafe. These are the same keys the controls get from languageProvider in
		/// InitializeComponent.
		/// </summary>
		public override void OnTranslate (Object sender, EventArgs e)
		{
			base.OnTranslate (sender, e);

			System.Type translationAssemblyType = typeof (RaltaLia.Instruments.LVDataTable.Resources.Translation.Strings);

			LVThreadSafe.SetPropertyFromResKey (recordGroupBox, translationAssemblyType, "LKEY_94", "Text", (object)null);
			LVThreadSafe.SetPropertyFromResKey (timeDataCheckBox, translationAssemblyType, "LKEY_86", "Text", (object)null);
			LVThreadSafe.SetPropertyFromResKey (SettingsGroupBox, translationAssemblyType, "LKEY_67", "Text", (object)null);
			LVThreadSafe.SetPropertyFromResKey (btnOk, translationAssemblyType, "LKEY_64", "Text", (object)null);
			LVThreadSafe.SetPropertyFromResKey (btnCancel, translationAssemblyType, "LKEY_65", "Text", (object)null);
			LVThreadSafe.SetPropertyFromResKey (selectGroupBox, translationAssemblyType, "LKEY_83", "Text", (object)null);
			LVThreadSafe.SetPropertyFromResKey (btnSelectAll, translationAssemblyType, "LKEY_81", "Text", (object)null);
			LVThreadSafe.SetPropertyFromResKey (btnSelectNone, translationAssemblyType, "LKEY_82", "Text", (object)null);
			LVThreadSafe.SetPropertyFromResKey (this, translationAssemblyType, "LKEY_66", "Text", (object)null);
		}

		public bool IsTimeDataSelected ()
		{
			return timeDataCheckBox.Checked;
		}

		/// <summary>
		/// Code généré par le Concepteur Windows Form
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVDataTableRecordForm));
			this.SettingsGroupBox = new RaltaLia.Windows.Forms.LVGroupBox();
			this.instrumentComboBox = new RaltaLia.Windows.Forms.LVComboBox();
			this.settingsListView = new RaltaLia.Windows.Forms.LVListView();
			this.btnOk = new RaltaLia.Windows.Forms.LVButton();
			this.btnCancel = new RaltaLia.Windows.Forms.LVButton();
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.btnSelectAll = new RaltaLia.Windows.Forms.LVButton();
			this.btnSelectNone = new RaltaLia.Windows.Forms.LVButton();
			this.selectGroupBox = new RaltaLia.Windows.Forms.LVGroupBox();
			this.timeDataCheckBox = new RaltaLia.Windows.Forms.LVCheckBox();
			this.recordGroupBox = new RaltaLia.Windows.Forms.LVGroupBox();
			this.SettingsGroupBox.SuspendLayout();
			this.selectGroupBox.SuspendLayout();
			this.recordGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir () + "\\Zallevia Didactic\\Helps\\DataTableNET0.chm";
			// 
			// SettingsGroupBox
			// 
			this.SettingsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SettingsGroupBox.Controls.Add(this.instrumentComboBox);
			this.SettingsGroupBox.Controls.Add(this.settingsListView);
			this.SettingsGroupBox.Location = new System.Drawing.Point(12, 12);
			this.SettingsGroupBox.Name = "SettingsGroupBox";
			this.SettingsGroupBox.Size = new System.Drawing.Size(235, 230);
			this.SettingsGroupBox.TabIndex = 0;
			this.SettingsGroupBox.TabStop = false;
			this.SettingsGroupBox.Text = "Settings";
			this.languageProvider.SetTranslationID(this.SettingsGroupBox, "LKEY_67");
			// 
			// instrumentComboBox
			// 
			this.instrumentComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.instrumentComboBox.FormattingEnabled = true;
			this.instrumentComboBox.Location = new System.Drawing.Point(6, 15);
			this.instrumentComboBox.Name = "instrumentComboBox";
			this.instrumentComboBox.Size = new System.Drawing.Size(223, 21);
			this.instrumentComboBox.Sorted = true;
			this.instrumentComboBox.TabIndex = 3;
			this.instrumentComboBox.SelectedIndexChanged += new System.EventHandler(this.OnCBSelectedIndexChanged);
			// 
			// settingsListView
			// 
			this.settingsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.settingsListView.CheckBoxes = true;
			this.settingsListView.Location = new System.Drawing.Point(6, 42);
			this.settingsListView.Name = "settingsListView";
			this.settingsListView.Size = new System.Drawing.Size(223, 182);
			this.settingsListView.TabIndex = 1;
			this.settingsListView.UseCompatibleStateImageBehavior = false;
			this.settingsListView.View = System.Windows.Forms.View.List;
			this.settingsListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnItemCheck);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(208, 285);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(63, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.languageProvider.SetTranslationID(this.btnOk, "LKEY_64");
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.OnBtnOkClick);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(277, 285);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(63, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.languageProvider.SetTranslationID(this.btnCancel, "LKEY_65");
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Location = new System.Drawing.Point(6, 19);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new System.Drawing.Size(75, 23);
			this.btnSelectAll.TabIndex = 3;
			this.btnSelectAll.Text = "All";
			this.languageProvider.SetTranslationID(this.btnSelectAll, "LKEY_81");
			this.btnSelectAll.UseVisualStyleBackColor = true;
			this.btnSelectAll.Click += new System.EventHandler(this.OnBtnSelectAllClick);
			// 
			// btnSelectNone
			// 
			this.btnSelectNone.Location = new System.Drawing.Point(6, 48);
			this.btnSelectNone.Name = "btnSelectNone";
			this.btnSelectNone.Size = new System.Drawing.Size(75, 23);
			this.btnSelectNone.TabIndex = 4;
			this.btnSelectNone.Text = "None";
			this.languageProvider.SetTranslationID(this.btnSelectNone, "LKEY_82");
			this.btnSelectNone.UseVisualStyleBackColor = true;
			this.btnSelectNone.Click += new System.EventHandler(this.OnBtnSelectNoneClick);
			// 
			// selectGroupBox
			// 
			this.selectGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.selectGroupBox.Controls.Add(this.btnSelectAll);
			this.selectGroupBox.Controls.Add(this.btnSelectNone);
			this.selectGroupBox.Location = new System.Drawing.Point(253, 12);
			this.selectGroupBox.Name = "selectGroupBox";
			this.selectGroupBox.Size = new System.Drawing.Size(87, 94);
			this.selectGroupBox.TabIndex = 5;
			this.selectGroupBox.TabStop = false;
			this.selectGroupBox.Text = "Select";
			this.languageProvider.SetTranslationID(this.selectGroupBox, "LKEY_83");
			// 
			// timeDataCheckBox
			// 
			this.timeDataCheckBox.AutoSize = true;
			this.timeDataCheckBox.Location = new System.Drawing.Point(6, 13);
			this.timeDataCheckBox.Name = "timeDataCheckBox";
			this.timeDataCheckBox.Size = new System.Drawing.Size(75, 17);
			this.timeDataCheckBox.TabIndex = 6;
			this.timeDataCheckBox.Text = "Time Data";
			this.languageProvider.SetTranslationID(this.timeDataCheckBox, "LKEY_86");
			this.timeDataCheckBox.UseVisualStyleBackColor = true;
			// 
			// recordGroupBox
			// 
			this.recordGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.recordGroupBox.Controls.Add(this.timeDataCheckBox);
			this.recordGroupBox.Location = new System.Drawing.Point(18, 248);
			this.recordGroupBox.Name = "recordGroupBox";
			this.recordGroupBox.Size = new System.Drawing.Size(82, 37);
			this.recordGroupBox.TabIndex = 7;
			this.recordGroupBox.TabStop = false;
			this.recordGroupBox.Text = "Record";
			this.languageProvider.SetTranslationID(this.recordGroupBox, "LKEY_94");
			// 
			// LVDataTableRecordForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(346, 320);
			this.Controls.Add(this.recordGroupBox);
			this.Controls.Add(this.selectGroupBox);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.SettingsGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.HelpFileName = "DataTableNET0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "html/Options Menu.htm");
			this.HelpKeyword = "html/Options Menu.htm";
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir () + "\\Zallevia Didactic\\Helps\\DataTableNET0.chm";
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVDataTableRecordForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.Text = "Record Settings";
			this.languageProvider.SetTranslationID(this, "LKEY_66");
			this.Load += new System.EventHandler(this.OnLoad);
			this.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
			this.SettingsGroupBox.ResumeLayout(false);
			this.selectGroupBox.ResumeLayout(false);
			this.recordGroupBox.ResumeLayout(false);
			this.recordGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Selecting the first instrument raises OnCBSelectedIndexChanged, so the list view opens
		/// filled.
		/// </summary>
		private void OnLoad (object sender, EventArgs e)
		{
			if (instrumentComboBox.Items.Count > 0)
			{
				instrumentComboBox.SelectedIndex = 0;
			}
		}

		private void OnCBSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Cleared first, so no rows from the previous instrument remain when the index is
			// invalid.
			settingsListView.Items.Clear ();

			int index = instrumentComboBox.SelectedIndex;
			// Guards against no selection (-1) and against a combo box that holds more names than
			// there are loaded settings lists.
			if (index < 0 || index >= instSettings.Count)
				return;

			ArrayList settings = (ArrayList)instSettings[index];
			// Rows are added in list order, so row i is setting i. OnItemCheck and the select
			// buttons depend on this.
			for (int i = 0; i < settings.Count; i++)
			{
				settingsListView.Items.Add (((LVRecordSetting)settings[i]).Item);
				settingsListView.Items[i].Checked = ((LVRecordSetting)settings[i]).Enabled;
			}
		}

		private void OnBtnOkClick(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void OnBtnCancelClick(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Checks each row of the selected instrument, and every change goes through OnItemCheck
		/// into Enabled.
		/// </summary>
		private void OnBtnSelectAllClick(object sender, System.EventArgs e)
		{
			int instIndex = instrumentComboBox.SelectedIndex;
			if (instIndex == -1)
				return;

			ArrayList settings = (ArrayList)instSettings[instIndex];

			for (int i = 0; i < settings.Count; i++)
			{
				settingsListView.Items[i].Checked = true;
			}
		}

		/// <summary>
		/// The mirror of select all: unchecks each row, so every setting gets Enabled false through
		/// OnItemCheck.
		/// </summary>
		private void OnBtnSelectNoneClick(object sender, System.EventArgs e)
		{
			int instIndex = instrumentComboBox.SelectedIndex;
			if (instIndex == -1)
				return;

			ArrayList settings = (ArrayList)instSettings[instIndex];

			for (int i = 0; i < settings.Count; i++)
			{
				settingsListView.Items[i].Checked = false;
			}	
		}

		/// <summary>
		/// e.NewValue is the state after the click, and e.Index is the row, which matches the
		/// setting's position in the selected instrument's list.
		/// </summary>
		private void OnItemCheck(object sender, ItemCheckEventArgs e)
		{
			int instIndex = instrumentComboBox.SelectedIndex;

			if (instIndex != -1)
				((LVRecordSetting)((ArrayList)instSettings[instIndex])[e.Index]).Enabled = (e.NewValue == CheckState.Checked);
		}

		/// <summary>
		/// Reloads the list when the form is shown, so it reflects instruments or settings changed
		/// while it was hidden.
		/// </summary>
		private void OnVisibleChanged (object sender, EventArgs e)
		{
			if (Visible)
			{
				OnCBSelectedIndexChanged (instrumentComboBox, new EventArgs ());
			}
		}

	}
}
