/*
 * Shows a small dialog for choosing the application's UI language. The constructor reads the saved
 * CALLAREX language and writes "en" when none is saved. It then builds the controls, registers the
 * form's translation provider and fills the combo from the startup folder with that language
 * preselected. Apply and the end of construction write the combo's culture name into the app's
 * Language setting, while OK and Cancel only set DialogResult and close.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using System.Diagnostics;

#endregion

namespace RaltaLia.CallaRex
{
    /// <summary>
    ///     Options dialog box.
    /// </summary>
    public class CallaRexOptionsForm : LVForm
    {
        #region Field Declaration

        private LVGroupBox groupBoxLanguage;
        private LVLanguageComboBox comboBoxLanguage;
        private LVButton buttonOK;
        private LVButton buttonCancel;
        private LVButton buttonApply;
        private LVLanguagePropertyProvider languageProvider;


        /// <summary>
        /// The application language
        /// </summary>
        protected string initLanguage = "en";

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="CallaRexOptionsForm"/> class.
        /// </summary>
        public CallaRexOptionsForm()
        {
            // Fichier
        
            if (LVApp.getLanguageFromFile("CALLAREX") != null)
            {
                // The saved language for CALLAREX takes priority over the "en" field initialiser.
                initLanguage = LVApp.getLanguageFromFile("CALLAREX");
            }
            else
            {
                // With no saved entry, "en" is both used and saved, so later runs take the first
                // branch.
                initLanguage = "en";
                LVApp.setLanguageToFile("CALLAREX", initLanguage);
            }
            //Fin Fichier
            InitializeComponent();

            // languageProvider is only created inside InitializeComponent, so this registration
            // must stay after that call.
            LVLanguage.LanguagePropertyProviderHashtable.Add(this,languageProvider);
           
            string startup_path = Application.StartupPath;

            // Any failure while filling the combo is only traced. Construction then goes on and,
            // only if filling succeeded, reads the combo's selection into the Language setting,
            // before the dialog is shown.
            bool languagesGenerated = false;
            try
            {

                // Lists the languages found under the application's startup folder and preselects
                // initLanguage.
                comboBoxLanguage.GenerateLanguage(startup_path,initLanguage);
                languagesGenerated = true;
            }
            catch
            {
                Trace.WriteLine("PROBLEME !!! : Probleme avec les cultures... Chercher le Tag \"!CULTURE_ID\" dans LVDctsOptionsDlg");
            }

            if (languagesGenerated)
                CallaRex.GetApp().Settings[(int)CallaRexSettings.Setting.Language].Value = comboBoxLanguage.SelectedCultureInfo.CultureInfo.Name;
        }

        /// <summary>
        /// Looks up translations for the executing assembly, the one this form is built into.
        /// </summary>
        public ResourceManager GetRessMgr()
        {
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }

        public string GetLanguageInCombo()
        {
            return comboBoxLanguage.SelectedCultureInfo.CultureInfo.Name;
        }

        /// <summary>
        /// Culture names are compared exactly. The loop does not stop at a match, so the last
        /// matching item wins, and when nothing matches the selection stays unchanged.
        /// </summary>
        public void SetLanguageInCombo(string language)
        {
            for(int i=0; i<comboBoxLanguage.Items.Count; i++)
            {
                LVCultureInfo info = (LVCultureInfo) comboBoxLanguage.Items[i];
                if(info.CultureInfo.Name == language)
                {
                    comboBoxLanguage.SelectedIndex = i;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Events management

        /// <summary>
        /// Handles the Click event of the buttonOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnBtnOkClick(object sender, EventArgs e)
        {
            // OK does not write the Language setting; only Apply and the constructor do.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Handles the Click event of the buttonApply control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnBtnApplyClick(object sender, EventArgs e)
        {
            // The Language case of CallaRexSettings.OnSettingsChanged switches the UI language and
            // saves it under CALLAREX.
            CallaRex.GetApp().Settings[(int)CallaRexSettings.Setting.Language].Value = comboBoxLanguage.SelectedCultureInfo.CultureInfo.Name;
        }

        /// <summary>
        /// Handles the Click event of the buttonCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            // buttonCancel is also the form's CancelButton and carries DialogResult.Cancel from
            // the designer, so pressing Escape ends here too.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        #region Generated Code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (CallaRexOptionsForm));
            this.languageProvider = new LVLanguagePropertyProvider(this.components);
            this.groupBoxLanguage = new LVGroupBox();
            this.comboBoxLanguage = new LVLanguageComboBox();
            this.buttonOK = new LVButton();
            this.buttonCancel = new LVButton();
            this.buttonApply = new LVButton();
            this.groupBoxLanguage.SuspendLayout();
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\CallaRex0.chm";
            // 
            // groupBoxLanguage
            // 
            this.groupBoxLanguage.Controls.Add(this.comboBoxLanguage);
            this.groupBoxLanguage.Location = new System.Drawing.Point(12, 12);
            this.groupBoxLanguage.Name = "groupBoxLanguage";
            this.groupBoxLanguage.Size = new System.Drawing.Size(237, 53);
            this.groupBoxLanguage.TabIndex = 1;
            this.groupBoxLanguage.TabStop = false;
            this.groupBoxLanguage.Text = "Language";
            this.languageProvider.SetTranslationID(this.groupBoxLanguage, "LKEY_198");
            // 
            // comboBoxLanguage
            // 
            this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.FormattingEnabled = true;
            this.comboBoxLanguage.Location = new System.Drawing.Point(6, 19);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.Size = new System.Drawing.Size(150, 21);
            this.comboBoxLanguage.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(12, 71);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.languageProvider.SetTranslationID(this.buttonOK, "LKEY_184");
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.OnBtnOkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(93, 71);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.languageProvider.SetTranslationID(this.buttonCancel, "LKEY_200");
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(174, 71);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 4;
            this.buttonApply.Text = "Apply";
            this.languageProvider.SetTranslationID(this.buttonApply, "LKEY_201");
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.OnBtnApplyClick);
            // 
            // CallaRexOptionsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(265, 106);
            this.ControlBox = false;
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxLanguage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpFileName = "CallaRex0.chm";
            this.mHelpProvider.SetHelpKeyword(this, "html/Tools Menu.htm");
            this.HelpKeyword = "html/Tools Menu.htm";
            this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\CallaRex0.chm";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CallaRexOptionsForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.Text = "Options";
            this.languageProvider.SetTranslationID(this, "LKEY_199");
            this.groupBoxLanguage.ResumeLayout(false);
            this.ResumeLayout(false);


        }
        #endregion
    }
}
