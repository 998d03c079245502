/*
 * Shows a small dialog where the user picks one VarInfo from a drop-down list. Callers add entries
 * with AddMatrix before showing the form, and on load the first entry is preselected if none is
 * chosen yet. OK stores the chosen entry in SelectedMatrix and closes with DialogResult.OK. Cancel
 * closes with DialogResult.Cancel and leaves SelectedMatrix as it was.
 */
namespace RaltaLia.Windows.IO
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using RaltaLia.Windows;	
	using RaltaLia.Localization;
	using RaltaLia.Windows.Forms;
	using MatFileIO;
	

	public class ChooseMatrixForm : RaltaLia.Windows.Forms.LVForm, RaltaLia.Localization.ITranslatableContainer
	{
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
		private RaltaLia.Windows.Forms.LVButton okButton;
		private RaltaLia.Windows.Forms.LVButton cancelButton;
		private RaltaLia.Windows.Forms.LVGroupBox groupBox;
		private RaltaLia.Windows.Forms.LVComboBox matrixComboBox;
		private System.ComponentModel.IContainer components;

		protected MatFileIO.VarInfo selectedMatrix;

		public ChooseMatrixForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Registered once InitializeComponent has created the provider.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);
			// Passes the thread's current UI culture name, such as en-US, so the captions follow
			// that culture from the start.
			this.SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
		}

		public System.Resources.ResourceManager GetRessMgr()
		{
			return RaltaLia.Localization.LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
		}


		public void AddMatrix(VarInfo var)
		{
			matrixComboBox.Items.Add(var);
		}


		public VarInfo SelectedMatrix
		{
			get
			{
				return selectedMatrix;
			}
			set
			{
				selectedMatrix = value;
			}
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.okButton = new RaltaLia.Windows.Forms.LVButton();
			this.cancelButton = new RaltaLia.Windows.Forms.LVButton();
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.groupBox = new RaltaLia.Windows.Forms.LVGroupBox();
			this.matrixComboBox = new RaltaLia.Windows.Forms.LVComboBox();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Anchor = ((AnchorStyles)(AnchorStyles.Bottom));
			this.okButton.Location = new System.Drawing.Point(44, 104);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.languageProvider.SetTranslationID(this.okButton, "LKEY_9");
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((AnchorStyles)(AnchorStyles.Bottom));
			this.cancelButton.Location = new System.Drawing.Point(132, 104);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.languageProvider.SetTranslationID(this.cancelButton, "LKEY_10");
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// groupBox
			// 
			this.groupBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.groupBox.Controls.Add(this.matrixComboBox);
			this.groupBox.Location = new System.Drawing.Point(16, 16);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(216, 72);
			this.groupBox.TabIndex = 2;
			this.groupBox.TabStop = false;
			this.groupBox.Text = "Matrix Selection";
			this.languageProvider.SetTranslationID(this.groupBox, "LKEY_12");
			// 
			// matrixComboBox
			// 
			this.matrixComboBox.DropDownStyle = ((ComboBoxStyle)(ComboBoxStyle.DropDownList));
			this.matrixComboBox.Location = new System.Drawing.Point(16, 32);
			this.matrixComboBox.Name = "matrixComboBox";
			this.matrixComboBox.Size = new System.Drawing.Size(184, 21);
			this.matrixComboBox.TabIndex = 0;
			// 
			// ChooseMatrixForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(248, 142);
			this.Controls.Add(this.groupBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = ((System.Windows.Forms.FormBorderStyle)(System.Windows.Forms.FormBorderStyle.FixedToolWindow));
			this.mHelpProvider.SetShowHelp(this, true);
			this.Name = "ChooseMatrixForm";
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(FormStartPosition.CenterParent));
			this.Text = "Load Data";
			this.TopMost = true;
			this.languageProvider.SetTranslationID(this, "LKEY_11");
			this.groupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);

			// Preselects only when nothing is selected yet and the list has entries, so an empty
			// list keeps SelectedIndex at -1.
			if (this.matrixComboBox.SelectedIndex < 0 && this.matrixComboBox.Items.Count > 0)
			{
				this.matrixComboBox.SelectedIndex = 0;
			}
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			this.selectedMatrix = (MatFileIO.VarInfo) this.matrixComboBox.SelectedItem;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// selectedMatrix is not changed here, so callers should check DialogResult before
			// reading SelectedMatrix.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
