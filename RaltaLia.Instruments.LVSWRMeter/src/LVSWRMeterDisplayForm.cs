/*
 * Shows a meter reading with its units, a centre-frequency slider and a signal-level bar in a
 * dockable window. Initialize must run after construction: it binds the module's main form, which
 * the units label reads, and makes the first slider call. That call computes the frequency into
 * freq and stores it in the module settings. OnTranslate later rebuilds the labels from freq and
 * the bar. Text set through DisplayValue, OnTranslate and the slider handler goes through
 * SetLabelThreadSafe, so those callers may be on any thread.
 */
using RaltaLia.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Localization;
using System.Reflection;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.LVSWRMeter
{
    /// <summary>
    /// This form instanciate the main window for the LV-SWRMeter DLL.
    /// </summary>
    public class LVSWRMeterDisplayForm : DockContent
    {
       
        /// <summary>
        /// Null until Initialize assigns it. UpdateUnits reads the units text from it.
        /// </summary>
        LVSWRMeterModuleForm swrMeterForm;

        public LVSWRMeterDisplayForm()
        {
            InitializeComponent();
            // Pairs this form with its language provider in LVLanguage's shared table.
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
        }

        ////////////////////////// Public methods & properties ///////////////////////////

        /// <summary>
        /// On translate event callback.
        /// </summary>
        public override void OnTranslate(object sender, EventArgs e)
        {
            // The base handler runs first, then the two labels that carry live values are rebuilt
            // below.
            base.OnTranslate(sender, e);
            // Rebuilds both labels in the current language from the stored frequency and the bar's
            // current value.
            string s = LVLanguage.GetText("LKEY_12", Assembly.GetExecutingAssembly()) + freq.ToString("#.0") + " Hz";
            // With freq at 1000 this appends "1000.0 Hz". Before the first slider call freq is 0,
            // and "#.0" renders that as ".0".
            SetLabelThreadSafe(labelCFreq, s);
            s = LVLanguage.GetText("LKEY_15", Assembly.GetExecutingAssembly()) + progressBarPercent.Value.ToString()+" %";
            SetLabelThreadSafe(labelSignalLevel, s);
        }

        /// <summary>
        /// Initialize the form.
        /// </summary>
        public void Initialize()
        {
            // Must be set before UpdateUnits, which dereferences swrMeterForm. The same applies to
            // OnSettingsChanged arriving before Initialize.
            swrMeterForm = (LVSWRMeterModuleForm)LVSWRMeter.GetApp().MainForm;
            // Called with null arguments to push the slider's starting position into the label and
            // the settings before any user scroll.
            trackBarCFreq_Scroll(null, null);

            // update units label
            UpdateUnits();
        }

        /// <summary>
        /// The displayed value.
        /// </summary>
        public String DisplayValue
        {
            get { return displayLabel.Text; }
            // When the caller is off the UI thread, the text is applied later through BeginInvoke.
            // A read of DisplayValue straight after the set can still return the old text.
            set { SetLabelThreadSafe(displayLabel, value); }
        }

        /// <summary>
        /// The percentage of the signal level indicator.
        /// </summary>
        public float ProgressBarValue
        {
            set
            {
                // Clamps before assigning, since ProgressBar.Value rejects values outside
                // Minimum..Maximum. For example, 150 shows as 100 and -5 as 0.
                if (value < progressBarPercent.Minimum)
                {
                    progressBarPercent.Value = progressBarPercent.Minimum;
                }
                else if (value > progressBarPercent.Maximum)
                {
                    progressBarPercent.Value = progressBarPercent.Maximum;
                }
                else
                {
                    // The cast truncates, so 42.9 shows as 42.
                    progressBarPercent.Value = (int)value;
                }
                // Built from the bar's value after clamping, so a set of 150 reads as "100 %".
                string s = LVLanguage.GetText("LKEY_15", Assembly.GetExecutingAssembly()) + progressBarPercent.Value.ToString() + " %";
                labelSignalLevel.Text = s;
            }
        }

        /// <summary>
        /// The displayed value text color.
        /// </summary>
        public Color TextColor
        {
            set { displayLabel.ForeColor = value; }
        }

        /// <summary>
        /// The color of the signal level indicator.
        /// </summary>
        public Color BarColor
        {
            set { progressBarPercent.ForeColor = value; }
        }

        /// <summary>
        /// Called when the settings attached to this module have changed.
        /// </summary>
        /// <param name="sender">The object that raised this event.</param>
        /// <param name="e">An EventArgs object that contains event data.</param>
        public void OnSettingsChanged(object sender, EventArgs e)
        {
            // update units label
            UpdateUnits();
        }

        /// <summary>
        /// Default dispose method
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            // The container owns the language provider, which InitializeComponent created with it,
            // so disposing the container releases the provider too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Update the units label base on the current module settings.
        /// </summary>
        protected void UpdateUnits()
        {
            // Relies on swrMeterForm, which Initialize assigns.
            unitsLabel.Text = swrMeterForm.GetUnits();
        }
        ///////////////////////////// Auto generated methods ///////////////////////////

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.displayLabel = new System.Windows.Forms.Label();
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.unitsLabel = new RaltaLia.Windows.Forms.LVLabel();
            this.emptyBackLabel = new System.Windows.Forms.Label();
            this.progressBarPercent = new System.Windows.Forms.ProgressBar();
            this.labelCFreq = new RaltaLia.Windows.Forms.LVLabel();
            this.trackBarCFreq = new System.Windows.Forms.TrackBar();
            this.panelCFreq = new System.Windows.Forms.Panel();
            this.panelSignalLevel = new System.Windows.Forms.Panel();
            this.labelSignalLevel = new RaltaLia.Windows.Forms.LVLabel();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarCFreq)).BeginInit();
            this.panelCFreq.SuspendLayout();
            this.panelSignalLevel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\SWRMeterMW0.chm";
            // 
            // displayLabel
            // 
            this.displayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.displayLabel.BackColor = System.Drawing.Color.Black;
            this.displayLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.displayLabel.ForeColor = System.Drawing.Color.Lime;
            this.displayLabel.Location = new System.Drawing.Point(12, 11);
            this.displayLabel.Name = "displayLabel";
            this.displayLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.displayLabel.Size = new System.Drawing.Size(243, 50);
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
            this.unitsLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.unitsLabel.Size = new System.Drawing.Size(104, 32);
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
            this.emptyBackLabel.Size = new System.Drawing.Size(472, 56);
            this.emptyBackLabel.TabIndex = 0;
            this.emptyBackLabel.UseMnemonic = false;
            // 
            // progressBarPercent
            // 
            this.progressBarPercent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarPercent.Location = new System.Drawing.Point(-1, 0);
            this.progressBarPercent.Name = "progressBarPercent";
            this.progressBarPercent.Size = new System.Drawing.Size(472, 27);
            this.progressBarPercent.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarPercent.TabIndex = 5;
            this.progressBarPercent.Value = 50;
            // 
            // labelCFreq
            // 
            this.labelCFreq.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelCFreq.CausesValidation = false;
            this.labelCFreq.Location = new System.Drawing.Point(3, 30);
            this.labelCFreq.Name = "labelCFreq";
            this.labelCFreq.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelCFreq.Size = new System.Drawing.Size(466, 14);
            this.labelCFreq.TabIndex = 6;
            this.labelCFreq.Text = "Center Frequency:";
            // 
            // trackBarCFreq
            // 
            this.trackBarCFreq.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBarCFreq.Location = new System.Drawing.Point(2, 2);
            this.trackBarCFreq.Maximum = 6000;
            this.trackBarCFreq.Name = "trackBarCFreq";
            this.trackBarCFreq.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.trackBarCFreq.Size = new System.Drawing.Size(468, 45);
            this.trackBarCFreq.TabIndex = 7;
            this.trackBarCFreq.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarCFreq.Value = 3000;
            this.trackBarCFreq.Scroll += new System.EventHandler(this.trackBarCFreq_Scroll);
            // 
            // panelCFreq
            // 
            this.panelCFreq.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCFreq.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelCFreq.Controls.Add(this.labelCFreq);
            this.panelCFreq.Controls.Add(this.trackBarCFreq);
            this.panelCFreq.Location = new System.Drawing.Point(8, 67);
            this.panelCFreq.Name = "panelCFreq";
            this.panelCFreq.Size = new System.Drawing.Size(475, 53);
            this.panelCFreq.TabIndex = 8;
            // 
            // panelSignalLevel
            // 
            this.panelSignalLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSignalLevel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelSignalLevel.Controls.Add(this.labelSignalLevel);
            this.panelSignalLevel.Controls.Add(this.progressBarPercent);
            this.panelSignalLevel.Location = new System.Drawing.Point(8, 123);
            this.panelSignalLevel.Name = "panelSignalLevel";
            this.panelSignalLevel.Size = new System.Drawing.Size(475, 53);
            this.panelSignalLevel.TabIndex = 9;
            // 
            // labelSignalLevel
            // 
            this.labelSignalLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSignalLevel.CausesValidation = false;
            this.labelSignalLevel.Location = new System.Drawing.Point(3, 31);
            this.labelSignalLevel.Name = "labelSignalLevel";
            this.labelSignalLevel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelSignalLevel.Size = new System.Drawing.Size(466, 14);
            this.labelSignalLevel.TabIndex = 6;
            this.labelSignalLevel.Text = "Signal Level: ";
            // 
            // LVSWRMeterDisplayForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(488, 185);
            this.ControlBox = false;
            this.Controls.Add(this.unitsLabel);
            this.Controls.Add(this.displayLabel);
            this.Controls.Add(this.emptyBackLabel);
            this.Controls.Add(this.panelCFreq);
            this.Controls.Add(this.panelSignalLevel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpFileName = "SWRMeterMW0.chm";
            this.mHelpProvider.SetHelpKeyword(this, "html/Display.htm");
            this.HelpKeyword = "html/Display.htm";
            this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\SWRMeterMW0.chm";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(488, 185);
            this.Name = "LVSWRMeterDisplayForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.trackBarCFreq)).EndInit();
            this.panelCFreq.ResumeLayout(false);
            this.panelCFreq.PerformLayout();
            this.panelSignalLevel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Called when the center frequency trackbar value change.
        /// </summary>
        /// <param name="sender">The object that raised this event.</param>
        /// <param name="e">An EventArgs object that contains event data.</param>
        private void trackBarCFreq_Scroll(object sender, EventArgs e)
        {
            // Looked up again on each call, so the value always goes to the module's current
            // settings object.
            LVCommonSettings settings = LVSWRMeter.GetApp().Module.Settings;

            // Maps the slider range 0..Maximum onto 900..1100; e.g. 3000 of 6000 gives
            // 3000/6000*200+900 = 1000. The float casts matter, because integer division would
            // give 0 for every position below Maximum.
            freq = ((float)trackBarCFreq.Value / (float)trackBarCFreq.Maximum)* 200+900;

            // At position 3000 the label reads the "LKEY_12" text plus "1000.00", with two
            // decimals and no unit. OnTranslate later rewrites it with one decimal and " Hz".
            String s = LVLanguage.GetText("LKEY_12", Assembly.GetExecutingAssembly()) + freq.ToString("#.00");
            SetLabelThreadSafe(labelCFreq, s);

            // Settings entry 2 receives the centre frequency, so the module sees every slider
            // move.
            settings[2].Value = freq; 
        }
        /// <summary>
        /// Its signature matches SetLabelThreadSafe, so the method can queue itself on the
        /// control's thread.
        /// </summary>
        private delegate void SetLabelDelegate(Control c, String text);

        private void SetLabelThreadSafe(Control c, String text)
        {
            // A null control is ignored on both paths.
            if (c != null && c.InvokeRequired)
            {
                // BeginInvoke queues the call on the control's thread and returns without waiting.
                // The re-entered call then finds InvokeRequired false and sets the text.
                c.BeginInvoke(new SetLabelDelegate(SetLabelThreadSafe), new object[] { c, text });
                return;
            }
            if (c != null)
                c.Text = text;
        }


        ////////////////////////// Variables declaration /////////////////////////

        private System.Windows.Forms.Label displayLabel;
        /// <summary>
        /// Created with components, which it is disposed through.
        /// </summary>
        LVLanguagePropertyProvider languageProvider;
        /// <summary>
        /// Black, disabled backdrop behind the reading and units labels.
        /// </summary>
        private System.Windows.Forms.Label emptyBackLabel;
        private LVLabel unitsLabel;
        private System.Windows.Forms.ProgressBar progressBarPercent;
        private LVLabel labelCFreq;
        private System.Windows.Forms.TrackBar trackBarCFreq;
        /// <summary>
        /// Holds the components created in InitializeComponent. Dispose releases it.
        /// </summary>
        private IContainer components;
        private Panel panelCFreq;
        private Panel panelSignalLevel;
        private LVLabel labelSignalLevel;
        /// <summary>
        /// The last centre frequency computed from the slider, between 900 and 1100 once set.
        /// OnTranslate reads it.
        /// </summary>
        float freq;

    }
}
