/*
 * Options dialog for choosing the UI language. The combo box is filled from the start-up folder at
 * construction. OK and Apply set App.CurrentCulture from the selection, while Cancel and closing
 * move the combo back to App.CurrentCulture. The form hides instead of closing, so the same
 * instance can be shown again.
 */
namespace RaltaLia.App
{
#region using

    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Globalization;

    using RaltaLia.Settings;
    using System.Diagnostics;

#endregion

    public class OptionsForm : LocalizableForm
    {
        private IContainer components;
        private GroupBox languageGrpBox;
        protected LanguageComboBox languageComboBox;
        private Button okButton;
        private Button cancelButton;
        private Button applyButton;

        public OptionsForm()
            : base()
        {
            this.InitializeComponent();

            string path = System.Windows.Forms.Application.StartupPath;

            // If listing cultures fails, only a trace line is written and the dialog opens with
            // whatever items were added.
            try
            {
                this.languageComboBox.GenerateLanguage(path, App.CurrentCulture.TwoLetterISOLanguageName);
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Incapable de générer les cultures dans le LanguageComboBox");
            }
        }

        protected virtual void OnOKButtonClick(object sender, EventArgs e)
        {
            this.ApplyLanguage();

            this.Hide();
        }

        protected virtual void OnCancelButtonClick(object sender, EventArgs e)
        {
            this.Hide();

            this.RestoreLanguage();
        }

        protected virtual void OnApplyButtonClick(object sender, EventArgs e)
        {
            this.ApplyLanguage();
        }

        /// <summary>
        /// A visible dialog closed by the user is cancelled and hidden instead, so it can be
        /// reused; any other close goes through. An unset result becomes Cancel, and the combo
        /// always returns to the applied language.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Mono raises UserClosing also when ShowDialog ends on the hidden dialog: that one is let
            // through, with a result, as only then does Mono enable the windows ShowDialog disabled.
            if (e.CloseReason == CloseReason.UserClosing && this.Visible)
            {
                e.Cancel = true;
            }

            this.Hide();
            if (this.DialogResult == DialogResult.None)
                this.DialogResult = DialogResult.Cancel;

            this.RestoreLanguage();

            base.OnFormClosing(e);
        }

        private void RestoreLanguage()
        {
            this.languageComboBox.SetLanguage(App.CurrentCulture);
        }

        /// <summary>
        /// Only a change of two-letter language assigns App.CurrentCulture, so switching from fr-FR
        /// to fr-CA assigns nothing.
        /// </summary>
        protected virtual void ApplyLanguage()
        {
            Cursor.Current = Cursors.WaitCursor;

            CultureInfo culture = this.languageComboBox.SelectedCulture;

            if (App.CurrentCulture.TwoLetterISOLanguageName != culture.TwoLetterISOLanguageName)
            {
                App.CurrentCulture = culture;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RaltaLia.App.OptionsForm));
            this.languageGrpBox = new System.Windows.Forms.GroupBox();
            this.languageComboBox = new RaltaLia.App.LanguageComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.languageGrpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // languageGrpBox
            // 
            this.languageGrpBox.Controls.Add(this.languageComboBox);
            resources.ApplyResources(this.languageGrpBox, "languageGrpBox");
            this.languageGrpBox.Name = "languageGrpBox";
            this.languageGrpBox.TabStop = false;
            // 
            // languageComboBox
            // 
            this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.languageComboBox, "languageComboBox");
            this.languageComboBox.Name = "languageComboBox";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OnOKButtonClick);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // applyButton
            // 
            resources.ApplyResources(this.applyButton, "applyButton");
            this.applyButton.Name = "applyButton";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.OnApplyButtonClick);
            // 
            // OptionsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.languageGrpBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.languageGrpBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
