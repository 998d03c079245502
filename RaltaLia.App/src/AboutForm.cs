/*
 * Shows an About dialog that lays out its controls from the form's resources, then fills the
 * labels from the running application's product name, version and company.
 */
namespace RaltaLia.App
{
#region using

    using System.ComponentModel;
    using System.Windows.Forms;

#endregion

    /// <summary>
    /// Help > About: the running program's name, version and company.
    /// </summary>
    public class AboutForm : LocalizableForm
    {
        private Label productLabel;
        private Label companyLabel;
        private Button okButton;

        public AboutForm()
            : base()
        {
            // Must run first: it creates the labels that the next lines write to.
            this.InitializeComponent();
            this.productLabel.Text = Application.ProductName + " " + Application.ProductVersion;
            this.companyLabel.Text = Application.CompanyName;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RaltaLia.App.AboutForm));
            this.productLabel = new System.Windows.Forms.Label();
            this.companyLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // productLabel
            // 
            resources.ApplyResources(this.productLabel, "productLabel");
            this.productLabel.Name = "productLabel";
            // 
            // companyLabel
            // 
            resources.ApplyResources(this.companyLabel, "companyLabel");
            this.companyLabel.Name = "companyLabel";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            // 
            // AboutForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.companyLabel);
            this.Controls.Add(this.productLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
