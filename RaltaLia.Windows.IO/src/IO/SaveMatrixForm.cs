/*
 * Dialog that collects a variable name and an overwrite-or-append choice for saving a matrix. A
 * caller may preset VarName and turn off the file options, show the form, then read VarName and
 * Overwrite once it closes with OK. The constructor must register the language provider after
 * InitializeComponent creates it. OK and Cancel only set DialogResult and close, so the name is
 * never checked here.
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


	/// <summary>
	/// Asks for a variable name and, when enabled, whether to overwrite the target file or append
	/// to it.
	/// </summary>
	public class SaveMatrixForm : RaltaLia.Windows.Forms.LVForm, RaltaLia.Localization.ITranslatableContainer
	{
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
		private RaltaLia.Windows.Forms.LVGroupBox fileGroupBox;
		private RaltaLia.Windows.Forms.LVRadioButton overwriteButton;
		private RaltaLia.Windows.Forms.LVRadioButton addButton;
		private RaltaLia.Windows.Forms.LVGroupBox varGroupBox;
		private RaltaLia.Windows.Forms.LVButton okButton;
		private RaltaLia.Windows.Forms.LVButton cancelButton;
		private RaltaLia.Windows.Forms.LVTextBox varNameTextBox;
		private System.ComponentModel.IContainer components;

		public SaveMatrixForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Registered once InitializeComponent has created the provider.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);
			// Runs after InitializeComponent so the translation IDs set there already exist when
			// the current UI culture's strings are applied.
			this.SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
		}

		public System.Resources.ResourceManager GetRessMgr()
		{
			return RaltaLia.Localization.LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Disabling leaves the radio states untouched, so Overwrite still reports the current
		/// choice.
		/// </summary>
		public bool ShowSaveFileOptions
		{
			// Write-only: there is no getter, so the current enabled state cannot be read back
			// through this property.
			set
			{
				this.fileGroupBox.Enabled = value;
				this.overwriteButton.Enabled = value;
				this.addButton.Enabled = value;
			}
		}


		/// <summary>
		/// False unless the user picks overwrite, because append is checked at startup.
		/// </summary>
		public bool Overwrite
		{
			get
			{
				// Both radio buttons sit in fileGroupBox, so checking one clears the other and
				// this value tracks the choice.
				return this.overwriteButton.Checked;
			}
		}


		/// <summary>
		/// Returned exactly as typed. It stays empty until the caller or the user supplies a name.
		/// </summary>
		public string VarName
		{
			get
			{
				return this.varNameTextBox.Text;
			}
			set
			{
				this.varNameTextBox.Text = value;
			}
		}


		/// <summary>
		/// The container also owns the language provider, which was constructed with it.
		/// </summary>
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
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.fileGroupBox = new RaltaLia.Windows.Forms.LVGroupBox();
			this.addButton = new RaltaLia.Windows.Forms.LVRadioButton();
			this.overwriteButton = new RaltaLia.Windows.Forms.LVRadioButton();
			this.varGroupBox = new RaltaLia.Windows.Forms.LVGroupBox();
			this.varNameTextBox = new RaltaLia.Windows.Forms.LVTextBox();
			this.okButton = new RaltaLia.Windows.Forms.LVButton();
			this.cancelButton = new RaltaLia.Windows.Forms.LVButton();
			this.fileGroupBox.SuspendLayout();
			this.varGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// fileGroupBox
			// 
			this.fileGroupBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right));
			this.fileGroupBox.Controls.Add(this.addButton);
			this.fileGroupBox.Controls.Add(this.overwriteButton);
			this.fileGroupBox.Location = new System.Drawing.Point(8, 16);
			this.fileGroupBox.Name = "fileGroupBox";
			this.fileGroupBox.Size = new System.Drawing.Size(264, 96);
			this.fileGroupBox.TabIndex = 0;
			this.fileGroupBox.TabStop = false;
			this.fileGroupBox.Text = "Save File";
			this.languageProvider.SetTranslationID(this.fileGroupBox, "LKEY_5");
			// 
			// addButton
			// 
			this.addButton.Checked = true;
			this.addButton.Location = new System.Drawing.Point(24, 56);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(224, 24);
			this.addButton.TabIndex = 1;
			this.addButton.TabStop = true;
			this.addButton.Text = "Append the data to file. ";
			this.languageProvider.SetTranslationID(this.addButton, "LKEY_8");
			// 
			// overwriteButton
			// 
			this.overwriteButton.Location = new System.Drawing.Point(24, 24);
			this.overwriteButton.Name = "overwriteButton";
			this.overwriteButton.Size = new System.Drawing.Size(224, 24);
			this.overwriteButton.TabIndex = 0;
			this.overwriteButton.Text = "Overwrite file.";
			this.languageProvider.SetTranslationID(this.overwriteButton, "LKEY_7");
			// 
			// varGroupBox
			// 
			this.varGroupBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right));
			this.varGroupBox.Controls.Add(this.varNameTextBox);
			this.varGroupBox.Location = new System.Drawing.Point(8, 120);
			this.varGroupBox.Name = "varGroupBox";
			this.varGroupBox.Size = new System.Drawing.Size(264, 72);
			this.varGroupBox.TabIndex = 1;
			this.varGroupBox.TabStop = false;
			this.varGroupBox.Text = "Variable Name";
			this.languageProvider.SetTranslationID(this.varGroupBox, "LKEY_6");
			// 
			// varNameTextBox
			// 
			this.varNameTextBox.Location = new System.Drawing.Point(32, 32);
			this.varNameTextBox.Name = "varNameTextBox";
			this.varNameTextBox.Size = new System.Drawing.Size(200, 20);
			this.varNameTextBox.TabIndex = 0;
			this.varNameTextBox.Text = "";
			// 
			// okButton
			// 
			this.okButton.Anchor = ((AnchorStyles)(AnchorStyles.Bottom));
			this.okButton.Location = new System.Drawing.Point(58, 208);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			this.languageProvider.SetTranslationID(this.okButton, "LKEY_9");
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((AnchorStyles)(AnchorStyles.Bottom));
			this.cancelButton.DialogResult = ((DialogResult)(DialogResult.Cancel));
			this.cancelButton.Location = new System.Drawing.Point(146, 208);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			this.languageProvider.SetTranslationID(this.cancelButton, "LKEY_10");
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// SaveMatrixForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(280, 246);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.varGroupBox);
			this.Controls.Add(this.fileGroupBox);
			this.FormBorderStyle = ((System.Windows.Forms.FormBorderStyle)(System.Windows.Forms.FormBorderStyle.FixedToolWindow));
			this.mHelpProvider.SetShowHelp(this, true);
			this.Name = "SaveMatrixForm";
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(FormStartPosition.CenterParent));
			this.Text = "Save Data";
			this.TopMost = true;
			this.languageProvider.SetTranslationID(this, "LKEY_4");
			this.fileGroupBox.ResumeLayout(false);
			this.varGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Set here because okButton, unlike cancelButton, carries no DialogResult of its own;
			// an empty VarName still returns OK.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// Escape also reaches this handler, because this button is the form's CancelButton.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
