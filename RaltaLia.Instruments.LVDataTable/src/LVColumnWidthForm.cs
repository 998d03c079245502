/*
 * Dialog that asks for a column width from 2 to 2000 pixels. Init puts a starting value into that
 * range, and GetWidth reads the choice back as an int once the dialog has closed. Its texts are
 * registered with the language provider and translated when the form is built.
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
	/// Asks the width of the selected columns, in pixels.
	/// </summary>
	public class LVColumnWidthForm : LVForm, ITranslatableContainer
	{
		private IContainer components;
		private LVLanguagePropertyProvider languageProvider;
		private LVLabel widthLabel;
		private NumericUpDown widthUpDown;
		private LVButton btnOk;
		private LVButton btnCancel;

		public LVColumnWidthForm()
		{
			InitializeComponent();
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
			OnTranslate(this, EventArgs.Empty);
		}

		public void Init(int width)
		{
			// NumericUpDown throws on a value outside its range, so the width is clamped first:
			// Init(1) shows 2, and Init(5000) shows 2000.
			widthUpDown.Value = Math.Max(widthUpDown.Minimum, Math.Min(widthUpDown.Maximum, width));
		}

		public int GetWidth()
		{
			return (int)widthUpDown.Value;
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.languageProvider = new LVLanguagePropertyProvider(this.components);
			this.widthLabel = new LVLabel();
			this.widthUpDown = new NumericUpDown();
			this.btnOk = new LVButton();
			this.btnCancel = new LVButton();
			((ISupportInitialize)(this.widthUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// widthLabel
			// 
			this.widthLabel.Location = new Point(12, 15);
			this.widthLabel.Name = "widthLabel";
			this.widthLabel.Size = new Size(110, 20);
			this.widthLabel.Text = "Width (pixels)";
			this.languageProvider.SetTranslationID(this.widthLabel, "LKEY_77");
			// 
			// widthUpDown
			// 
			this.widthUpDown.Location = new Point(128, 12);
			this.widthUpDown.Maximum = new decimal(2000);
			this.widthUpDown.Minimum = new decimal(2);
			this.widthUpDown.Name = "widthUpDown";
			this.widthUpDown.Size = new Size(80, 20);
			this.widthUpDown.TabIndex = 0;
			this.widthUpDown.Value = new decimal(100);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(62, 45);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(70, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.languageProvider.SetTranslationID(this.btnOk, "LKEY_64");
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(138, 45);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(70, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.languageProvider.SetTranslationID(this.btnCancel, "LKEY_65");
			// 
			// LVColumnWidthForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(220, 80);
			this.Controls.Add(this.widthLabel);
			this.Controls.Add(this.widthUpDown);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVColumnWidthForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Set Column Width";
			this.languageProvider.SetTranslationID(this, "LKEY_24");
			((ISupportInitialize)(this.widthUpDown)).EndInit();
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
