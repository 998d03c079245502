/*
 * Edits the PowerFactor setting of the application's module in a small dialog. The constructor
 * formats the stored value into the text box. OK parses the text, writes it back and closes, while
 * Cancel closes without writing. Labels, buttons and the title carry translation ids for the
 * language provider.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Instruments.LVPowerMeter.Resources.Translation;
using Strings = RaltaLia.Instruments.LVPowerMeter.Resources.Translation.Strings;

namespace RaltaLia.Instruments.LVPowerMeter
{
    /// <summary>
    /// Summary description for LVPowerMeterPowerFactorForm.
    /// </summary>
    public class LVPowerMeterPowerFactorForm : LVForm
    {

        private System.ComponentModel.IContainer components;
        private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
        private RaltaLia.Windows.Forms.LVButton buttonOK;
        private RaltaLia.Windows.Forms.LVButton buttonCancel;
        private System.Windows.Forms.TextBox textBoxFactor;
        private RaltaLia.Windows.Forms.LVLabel labelPowerFactor;
        #region Public block

        #region Construction
		public LVPowerMeterPowerFactorForm()
        {
            // Read before InitializeComponent, so LVPowerMeter.GetApp() and its Module must exist
            // before this dialog is built, or construction fails.
            LVCommonSettings settings = LVPowerMeter.GetApp().Module.Settings;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The boxed value is unboxed as float, so the setting must hold a float; "0.00##"
            // gives two to four decimals, so 1 shows 1.00 and 0.123456 shows 0.1235.
            textBoxFactor.Text = ((float)settings[(int)LVPowerMeterSettings.Setting.PowerFactor].Value).ToString("0.00##");

        }

        #endregion

        #region Event handling
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            LVCommonSettings settings = LVPowerMeter.GetApp().Module.Settings;
            float factor;
            try
            {
                // Parses with the current culture, as the constructor formats; text that does not
                // parse, such as an empty box or "abc", is only traced and 0 is written in its
                // place.
                factor = float.Parse(textBoxFactor.Text);
            }
            catch (Exception ex)
            {
                factor = 0;
                Trace.WriteLine(ex.ToString());
            }

            try
            {
                settings[(int)LVPowerMeterSettings.Setting.PowerFactor].Value = factor;
            }
            catch (Exception ex)
            {
                // A rejected value shows the exception message under the LKEY_56 caption and
                // returns, leaving the dialog open for another try.
                MessageBox.Show(ex.Message, Strings.LKEY_56);
                return;
            }
            Close();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        #endregion

        #endregion

        #region Implementation block

        #region Utility methods
        /// <summary>
        /// Clean up any resources being used.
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
            this.labelPowerFactor = new RaltaLia.Windows.Forms.LVLabel();
            this.buttonOK = new RaltaLia.Windows.Forms.LVButton();
            this.buttonCancel = new RaltaLia.Windows.Forms.LVButton();
            this.textBoxFactor = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelPowerFactor
            // 
            this.labelPowerFactor.Location = new System.Drawing.Point(12, 9);
            this.labelPowerFactor.Name = "labelPowerFactor";
            this.labelPowerFactor.Size = new System.Drawing.Size(213, 13);
            this.labelPowerFactor.TabIndex = 0;
            this.labelPowerFactor.Text = "Power factor for the current hardware:";
            this.labelPowerFactor.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.languageProvider.SetTranslationID(this.labelPowerFactor, "LKEY_57");
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(37, 79);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.languageProvider.SetTranslationID(this.buttonOK, "LKEY_58");
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(124, 79);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.languageProvider.SetTranslationID(this.buttonCancel, "LKEY_49");
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxFactor
            // 
            this.textBoxFactor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textBoxFactor.Location = new System.Drawing.Point(81, 40);
            this.textBoxFactor.MaxLength = 6;
            this.textBoxFactor.Name = "textBoxFactor";
            this.textBoxFactor.Size = new System.Drawing.Size(75, 20);
            this.textBoxFactor.TabIndex = 1;
            this.textBoxFactor.Text = "1.0";
            this.textBoxFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LVPowerMeterPowerFactorForm
            // 
            this.ClientSize = new System.Drawing.Size(237, 114);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxFactor);
            this.Controls.Add(this.labelPowerFactor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVPowerMeterPowerFactorForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Power Factor";
            this.languageProvider.SetTranslationID(this, "LKEY_56");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        #endregion

        #endregion
    }
}
