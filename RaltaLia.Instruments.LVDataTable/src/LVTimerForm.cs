/*
 * A modal dialog where the user sets how many readings the timer records (1 to 100000, default
 * 10), the interval between them (1 to 100000, default 1), its time unit and whether stopped
 * periods are left out of the time column. The caller reads the choices back through the
 * properties once the dialog closes with OK or Cancel. The unit list is filled only in
 * OnTranslate, so the constructor must translate before it selects a unit, and each later
 * translation rebuilds the list but keeps the selected index.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using RaltaLia.Localization;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVDataTable
{
	/// <summary>
	/// Timer settings: how many readings the timer records, at which interval and in which time
	/// unit, and whether the stopped periods are left out of the time column.
	/// </summary>
	public class LVTimerForm : LVForm, ITranslatableContainer
	{
		/// <summary>
		/// The values double as indexes into unitsComboBox (Sec 0, Min 1, Hr 2), so their order
		/// must match the order of the keys added in OnTranslate.
		/// </summary>
		public enum TimeUnitsEnum
		{
			Sec,
			Min,
			Hr
		}

		private IContainer components;
		private LVLanguagePropertyProvider languageProvider;
		private LVLabel numberLabel;
		private NumericUpDown numberUpDown;
		private LVLabel intervalLabel;
		private NumericUpDown intervalUpDown;
		private LVComboBox unitsComboBox;
		private LVCheckBox stopTimeCheckBox;
		private LVButton btnOk;
		private LVButton btnCancel;

		public LVTimerForm()
		{
			InitializeComponent();
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
			OnTranslate(this, EventArgs.Empty);
			// This must follow OnTranslate, because the list is empty until then and selecting
			// index 0 in an empty list throws.
			unitsComboBox.SelectedIndex = (int)TimeUnitsEnum.Sec;
		}

		/// <summary>
		/// Number of timed readings, as text.
		/// </summary>
		public string Number
		{
			get { return numberUpDown.Value.ToString(); }
			// The text is converted to decimal, and the control throws if the result is outside 1
			// to 100000; "0", for example, is rejected.
			set { numberUpDown.Value = Convert.ToDecimal(value); }
		}

		/// <summary>
		/// Interval between two readings in TimeUnits, as integer text.
		/// </summary>
		public string Interval
		{
			get { return intervalUpDown.Value.ToString(); }
			set { intervalUpDown.Value = Convert.ToDecimal(value); }
		}

		public TimeUnitsEnum TimeUnits
		{
			// With nothing selected, this returns the undefined value -1, which Units reports as
			// "s".
			get { return (TimeUnitsEnum)unitsComboBox.SelectedIndex; }
			set { unitsComboBox.SelectedIndex = (int)value; }
		}

		public bool StopTime
		{
			get { return stopTimeCheckBox.Checked; }
			set { stopTimeCheckBox.Checked = value; }
		}

		/// <summary>
		/// Unit of the time column: s, min or h.
		/// </summary>
		public string Units
		{
			get
			{
				// The default branch covers Sec and any value outside the enum, such as -1.
				switch (TimeUnits)
				{
					case TimeUnitsEnum.Min:
						return "min";
					case TimeUnitsEnum.Hr:
						return "h";
					default:
						return "s";
				}
			}
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// The names of the time units follow the language; the choice stays.
		/// </summary>
		public override void OnTranslate(object sender, EventArgs e)
		{
			base.OnTranslate(sender, e);
			// Clear resets the selection to -1, so the index is saved first; during construction
			// it is already -1, and restoring -1 leaves nothing selected.
			int selected = unitsComboBox.SelectedIndex;
			unitsComboBox.Items.Clear();
			foreach (string key in new string[] { "LKEY_73", "LKEY_74", "LKEY_76" })
				unitsComboBox.Items.Add(GetRessMgr().GetString(key));
			unitsComboBox.SelectedIndex = selected;
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.languageProvider = new LVLanguagePropertyProvider(this.components);
			this.numberLabel = new LVLabel();
			this.numberUpDown = new NumericUpDown();
			this.intervalLabel = new LVLabel();
			this.intervalUpDown = new NumericUpDown();
			this.unitsComboBox = new LVComboBox();
			this.stopTimeCheckBox = new LVCheckBox();
			this.btnOk = new LVButton();
			this.btnCancel = new LVButton();
			((ISupportInitialize)(this.numberUpDown)).BeginInit();
			((ISupportInitialize)(this.intervalUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// numberLabel
			// 
			this.numberLabel.Location = new Point(12, 15);
			this.numberLabel.Name = "numberLabel";
			this.numberLabel.Size = new Size(130, 20);
			this.numberLabel.Text = "Number of readings";
			this.languageProvider.SetTranslationID(this.numberLabel, "LKEY_68");
			// 
			// numberUpDown
			// 
			this.numberUpDown.Location = new Point(148, 12);
			this.numberUpDown.Maximum = new decimal(100000);
			this.numberUpDown.Minimum = new decimal(1);
			this.numberUpDown.Name = "numberUpDown";
			this.numberUpDown.Size = new Size(80, 20);
			this.numberUpDown.TabIndex = 0;
			this.numberUpDown.Value = new decimal(10);
			// 
			// intervalLabel
			// 
			this.intervalLabel.Location = new Point(12, 43);
			this.intervalLabel.Name = "intervalLabel";
			this.intervalLabel.Size = new Size(130, 20);
			this.intervalLabel.Text = "Interval";
			this.languageProvider.SetTranslationID(this.intervalLabel, "LKEY_69");
			// 
			// intervalUpDown
			// 
			this.intervalUpDown.Location = new Point(148, 40);
			this.intervalUpDown.Maximum = new decimal(100000);
			this.intervalUpDown.Minimum = new decimal(1);
			this.intervalUpDown.Name = "intervalUpDown";
			this.intervalUpDown.Size = new Size(80, 20);
			this.intervalUpDown.TabIndex = 1;
			this.intervalUpDown.Value = new decimal(1);
			// 
			// unitsComboBox
			// 
			this.unitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.unitsComboBox.Location = new Point(234, 40);
			this.unitsComboBox.Name = "unitsComboBox";
			this.unitsComboBox.Size = new Size(90, 21);
			this.unitsComboBox.TabIndex = 2;
			// 
			// stopTimeCheckBox
			// 
			this.stopTimeCheckBox.Location = new Point(12, 70);
			this.stopTimeCheckBox.Name = "stopTimeCheckBox";
			this.stopTimeCheckBox.Size = new Size(312, 20);
			this.stopTimeCheckBox.TabIndex = 3;
			this.stopTimeCheckBox.Text = "Leave the stopped periods out of the time";
			this.languageProvider.SetTranslationID(this.stopTimeCheckBox, "LKEY_71");
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(180, 100);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(70, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "OK";
			this.languageProvider.SetTranslationID(this.btnOk, "LKEY_64");
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(256, 100);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(70, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.languageProvider.SetTranslationID(this.btnCancel, "LKEY_65");
			// 
			// LVTimerForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(338, 135);
			this.Controls.Add(this.numberLabel);
			this.Controls.Add(this.numberUpDown);
			this.Controls.Add(this.intervalLabel);
			this.Controls.Add(this.intervalUpDown);
			this.Controls.Add(this.unitsComboBox);
			this.Controls.Add(this.stopTimeCheckBox);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVTimerForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Timer Settings";
			this.languageProvider.SetTranslationID(this, "LKEY_90");
			((ISupportInitialize)(this.numberUpDown)).EndInit();
			((ISupportInitialize)(this.intervalUpDown)).EndInit();
			this.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			// components owns languageProvider, so disposing components disposes the provider too.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
