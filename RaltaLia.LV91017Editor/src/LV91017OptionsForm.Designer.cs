namespace RaltaLia.LV91017Editor
{
    partial class LV91017OptionsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.langComboBox = new RaltaLia.Windows.Forms.LVLanguageComboBox();
            this.langGroupBox = new RaltaLia.Windows.Forms.LVGroupBox();
            this.okButton = new RaltaLia.Windows.Forms.LVButton();
            this.cancelButton = new RaltaLia.Windows.Forms.LVButton();
            this.applyButton = new RaltaLia.Windows.Forms.LVButton();
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);

            this.langGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + @"\Zallevia Didactic\Helps\LVCT0.chm";
            // 
            // langComboBox
            // 
            this.langComboBox.FormattingEnabled = true;
            this.langComboBox.Location = new System.Drawing.Point(40, 36);
            this.langComboBox.Name = "langComboBox";
            this.langComboBox.Size = new System.Drawing.Size(158, 21);
            this.langComboBox.TabIndex = 0;
            this.languageProvider.SetTranslationID(this.langComboBox, "LKEY_57");
            // 
            // langGroupBox
            // 
            this.langGroupBox.Controls.Add(this.langComboBox);
            this.langGroupBox.Location = new System.Drawing.Point(12, 12);
            this.langGroupBox.Name = "langGroupBox";
            this.langGroupBox.Size = new System.Drawing.Size(237, 79);
            this.langGroupBox.TabIndex = 1;
            this.langGroupBox.TabStop = false;
            this.langGroupBox.Text = "Language";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(12, 109);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.languageProvider.SetTranslationID(this.okButton, "LKEY_57");
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OnOkclick);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(93, 109);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.languageProvider.SetTranslationID(this.cancelButton, "LKEY_58");
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(174, 109);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 23);
            this.applyButton.TabIndex = 4;
            this.applyButton.Text = "Apply";
            this.languageProvider.SetTranslationID(this.applyButton, "LKEY_59");
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.OnApplyclick);

            // 
            // LV91017OptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(264, 147);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.langGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpFileName = @"LV32bitsuPEditor0.chm";
            this.HelpKeyword = "Html/Tools Menu.htm";
            this.mHelpProvider.SetHelpKeyword(this, "Html/Tools Menu.htm");
            this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + @"\Zallevia Didactic\Helps\LV32bitsuPEditor0.chm";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LV91017OptionsForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.Text = "Options";
            this.languageProvider.SetTranslationID(this, "LKEY_61");
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.langGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private RaltaLia.Windows.Forms.LVLanguageComboBox langComboBox;
        private RaltaLia.Windows.Forms.LVGroupBox langGroupBox;
        private RaltaLia.Windows.Forms.LVButton okButton;
        private RaltaLia.Windows.Forms.LVButton cancelButton;
        private RaltaLia.Windows.Forms.LVButton applyButton;
        private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;

    }
}
