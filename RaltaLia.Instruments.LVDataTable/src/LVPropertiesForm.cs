/*
 * Dialog that edits a column's label, unit and description. Init fills the three text boxes, and
 * once the dialog has closed, GetLabel, GetUnit and GetDescription return whatever the boxes hold,
 * whichever button was pressed, so the caller has to check the dialog result. The form's texts are
 * translated through the language provider it registers when it is built.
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
	/// Properties of a column: its label, unit and description.
	/// </summary>
	public class LVPropertiesForm : LVForm, ITranslatableContainer
	{
		private IContainer components;
		private LVLanguagePropertyProvider languageProvider;
		private LVLabel labelLabel;
		private TextBox labelTextBox;
		private LVLabel unitLabel;
		private TextBox unitTextBox;
		private LVLabel descriptionLabel;
		private TextBox descriptionTextBox;
		private LVButton btnOk;
		private LVButton btnCancel;

		public LVPropertiesForm()
		{
			InitializeComponent();
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
			OnTranslate(this, EventArgs.Empty);
		}

		public void Init(string label, string unit, string description)
		{
			// A null argument leaves its box empty, because TextBox treats a null Text as an empty
			// string.
			labelTextBox.Text = label;
			unitTextBox.Text = unit;
			descriptionTextBox.Text = description;
		}

		public string GetLabel()
		{
			return labelTextBox.Text;
		}

		public string GetUnit()
		{
			return unitTextBox.Text;
		}

		public string GetDescription()
		{
			return descriptionTextBox.Text;
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.languageProvider = new LVLanguagePropertyProvider(this.components);
			this.labelLabel = new LVLabel();
			this.labelTextBox = new TextBox();
			this.unitLabel = new LVLabel();
			this.unitTextBox = new TextBox();
			this.descriptionLabel = new LVLabel();
			this.descriptionTextBox = new TextBox();
			this.btnOk = new LVButton();
			this.btnCancel = new LVButton();
			this.SuspendLayout();
			// 
			// labelLabel
			// 
			this.labelLabel.Location = new Point(12, 15);
			this.labelLabel.Name = "labelLabel";
			this.labelLabel.Size = new Size(80, 20);
			this.labelLabel.Text = "Label";
			this.languageProvider.SetTranslationID(this.labelLabel, "LKEY_58");
			// 
			// labelTextBox
			// 
			this.labelTextBox.Location = new Point(98, 12);
			this.labelTextBox.Name = "labelTextBox";
			this.labelTextBox.Size = new Size(200, 20);
			this.labelTextBox.TabIndex = 0;
			// 
			// unitLabel
			// 
			this.unitLabel.Location = new Point(12, 43);
			this.unitLabel.Name = "unitLabel";
			this.unitLabel.Size = new Size(80, 20);
			this.unitLabel.Text = "Unit";
			this.languageProvider.SetTranslationID(this.unitLabel, "LKEY_59");
			// 
			// unitTextBox
			// 
			this.unitTextBox.Location = new Point(98, 40);
			this.unitTextBox.Name = "unitTextBox";
			this.unitTextBox.Size = new Size(200, 20);
			this.unitTextBox.TabIndex = 1;
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.Location = new Point(12, 71);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.Size = new Size(80, 20);
			this.descriptionLabel.Text = "Description";
			this.languageProvider.SetTranslationID(this.descriptionLabel, "LKEY_60");
			// 
			// descriptionTextBox
			// 
			this.descriptionTextBox.Location = new Point(98, 68);
			this.descriptionTextBox.Name = "descriptionTextBox";
			this.descriptionTextBox.Size = new Size(200, 20);
			this.descriptionTextBox.TabIndex = 2;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(152, 100);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(70, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "OK";
			this.languageProvider.SetTranslationID(this.btnOk, "LKEY_64");
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(228, 100);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(70, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.languageProvider.SetTranslationID(this.btnCancel, "LKEY_65");
			// 
			// LVPropertiesForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(310, 135);
			this.Controls.Add(this.labelLabel);
			this.Controls.Add(this.labelTextBox);
			this.Controls.Add(this.unitLabel);
			this.Controls.Add(this.unitTextBox);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.descriptionTextBox);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVPropertiesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Properties";
			this.languageProvider.SetTranslationID(this, "LKEY_26");
			this.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
