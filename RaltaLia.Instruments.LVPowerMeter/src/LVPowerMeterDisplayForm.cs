/*
 * Shows a power reading as large text, its units beside it and a percentage bar under it, in a
 * borderless dockable window. Callers set the reading, bar level and colours through the
 * properties. The units text is pulled from the application's main form by UpdateUnits, on
 * Initialize and on each OnSettingsChanged call.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Resources;

using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Instruments.LVPowerMeter.Resources.Translation;
using Strings = RaltaLia.Instruments.LVPowerMeter.Resources.Translation.Strings;



namespace RaltaLia.Instruments.LVPowerMeter
{
    /// <summary>
    /// Summary description for LVPowerMeterDisplayForm.
    /// </summary>

    public class LVPowerMeterDisplayForm : DockContent
    {

        #region Public block

        #region Construction
        public LVPowerMeterDisplayForm()
        {

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Placed after InitializeComponent because languageProvider is only created there;
            // before that call the field is null.
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);

        }

        /// <summary>
        /// Kept out of the constructor because UpdateUnits needs LVPowerMeter.GetApp() and its
        /// MainForm to be set, so call this once they are.
        /// </summary>
        public void Initialize()
        {
            UpdateUnits();
        }

        #endregion

        #region Access methods
        public string   DisplayValue
        {
            get { return displayLabel.Text; }
            set { displayLabel.Text = value;}
        }

        public float    ProgressBarValue
        {
            set
            {
                // ProgressBar.Value throws outside Minimum..Maximum, so the value is clamped
                // first; with the default 0..100 range, 142.7 shows 100, -5 shows 0 and 37.9 is
                // cut to 37 by the cast.
                if (value < progressBarPercent.Minimum)
                    progressBarPercent.Value = progressBarPercent.Minimum;
                else if (value > progressBarPercent.Maximum)
                    progressBarPercent.Value = progressBarPercent.Maximum;
                else
                    progressBarPercent.Value = (int)value;
            }
        }

        public Color TextColor
        {
            set { displayLabel.ForeColor = value; }
        }

        public Color BarColor
        {
            set { progressBarPercent.ForeColor = value; }
        }

        #endregion
        #region Event handling

        public void OnSettingsChanged( object sender, System.EventArgs e )
        {
            UpdateUnits();
        }

        #endregion

        #endregion

        #region Implementation block
        #region Utility methods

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

        protected void UpdateUnits()
        {
            // Throws if MainForm is null or is not an LVPowerMeterModuleForm; until the first call
            // the label keeps the designer text "dB".
            this.unitsLabel.Text = ((LVPowerMeterModuleForm)LVPowerMeter.GetApp().MainForm).GetUnits();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.displayLabel = new System.Windows.Forms.Label();
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.unitsLabel = new RaltaLia.Windows.Forms.LVLabel();
            this.emptyBackLabel = new System.Windows.Forms.Label();
            this.progressBarPercent = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir()+"\\Zallevia Didactic\\Helps\\PowerMeterMW0.chm";
            // 
            // displayLabel
            // 
            this.displayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.displayLabel.BackColor = System.Drawing.Color.Black;
            this.displayLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.displayLabel.ForeColor = System.Drawing.Color.Lime;
            this.displayLabel.Location = new System.Drawing.Point(12, 11);
            this.displayLabel.Name = "displayLabel";
            this.displayLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.displayLabel.Size = new System.Drawing.Size(243, 51);
            this.displayLabel.TabIndex = 1;
            this.displayLabel.Text = "0.0";
            this.displayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.displayLabel.UseMnemonic = false;
            // 
            // unitsLabel
            // 
            this.unitsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.unitsLabel.BackColor = System.Drawing.Color.Black;
            this.unitsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unitsLabel.ForeColor = System.Drawing.Color.White;
            this.unitsLabel.Location = new System.Drawing.Point(261, 11);
            this.unitsLabel.Name = "unitsLabel";
            this.unitsLabel.Size = new System.Drawing.Size(104, 33);
            this.unitsLabel.TabIndex = 2;
            this.unitsLabel.Text = "dB";
            this.unitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // emptyBackLabel
            // 
            this.emptyBackLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.emptyBackLabel.BackColor = System.Drawing.Color.Black;
            this.emptyBackLabel.CausesValidation = false;
            this.emptyBackLabel.Enabled = false;
            this.emptyBackLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.emptyBackLabel.Location = new System.Drawing.Point(8, 8);
            this.emptyBackLabel.Name = "emptyBackLabel";
            this.emptyBackLabel.Size = new System.Drawing.Size(472, 57);
            this.emptyBackLabel.TabIndex = 0;
            this.emptyBackLabel.UseMnemonic = false;
            // 
            // progressBarPercent
            // 
            this.progressBarPercent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarPercent.Location = new System.Drawing.Point(8, 68);
            this.progressBarPercent.Name = "progressBarPercent";
            this.progressBarPercent.Size = new System.Drawing.Size(472, 27);
            this.progressBarPercent.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarPercent.TabIndex = 5;
            this.progressBarPercent.Value = 30;
            // 
            // LVPowerMeterDisplayForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(488, 100);
            this.ControlBox = false;
            this.Controls.Add(this.progressBarPercent);
            this.Controls.Add(this.unitsLabel);
            this.Controls.Add(this.displayLabel);
            this.Controls.Add(this.emptyBackLabel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpFileName = "PowerMeterMW0.chm";
            this.mHelpProvider.SetHelpKeyword(this, "html/Display.htm");
            this.HelpKeyword = "html/Display.htm";
            this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir()+"\\Zallevia Didactic\\Helps\\PowerMeterMW0.chm";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(488, 100);
            this.Name = "LVPowerMeterDisplayForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }
        #endregion

        private Label displayLabel;
        private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
        /// <summary>
        /// Disabled black label added to Controls last, so it sits at the back of the z-order
        /// behind the reading, units and bar.
        /// </summary>
        private Label emptyBackLabel;
        private RaltaLia.Windows.Forms.LVLabel unitsLabel;
        private ProgressBar progressBarPercent;
        private System.ComponentModel.IContainer components;
		#endregion
	}
}
