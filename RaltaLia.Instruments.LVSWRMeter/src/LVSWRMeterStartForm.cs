/*
 * Shows a fixed dialog whose title, text and OK button come from translated strings; when it
 * closes, it sets the module's ShowWarning setting to false.
 */
using System;
using System.Windows.Forms;

using RaltaLia.Instruments.LVSWRMeter.Resources.Translation;

namespace RaltaLia.Instruments.LVSWRMeter
{
    /// <summary>
    /// Dialog shown on the first start (and after Options > Reset Options): how to take a
    /// reading. Closing it clears FirstStart, so it does not show again.
    /// </summary>
    public class LVSWRMeterStartForm : Form
    {
        private Label textLabel;
        private Button okButton;

        public LVSWRMeterStartForm()
        {
            InitializeComponent();
            Text = Strings.LKEY_10;
            textLabel.Text = Strings.LKEY_11;
            okButton.Text = Strings.LKEY_31;
        }

        protected override void OnClosed(EventArgs e)
        {
            // OnClosed runs however the dialog is closed, by OK or by the close box, so the
            // setting is cleared either way.
            LVSWRMeter.GetApp().Module.Settings[(int)LVSWRMeterSettings.Setting.ShowWarning].Value = false;
            base.OnClosed(e);
        }

        private void InitializeComponent()
        {
            this.textLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textLabel
            // 
            this.textLabel.Location = new System.Drawing.Point(12, 12);
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = new System.Drawing.Size(360, 100);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(297, 120);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            // 
            // LVSWRMeterStartForm
            // 
            this.AcceptButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(384, 155);
            this.Controls.Add(this.textLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVSWRMeterStartForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
