/*
 * Shows a borderless, centred splash form with a caller-supplied image, software name and
 * description, and can hold it on screen for a minimum time. SetMinimumTime resets a manual-reset
 * event and starts a timer. The timer's Elapsed handler stops the timer and signals the event. The
 * FormClosing handler waits on that event, so a close requested before the interval ends blocks
 * until the timer fires.
 */
namespace RaltaLia.App
{
#region using

    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Threading;

#endregion

    public class SplashScreenForm : Form
    {
        private System.Windows.Forms.PictureBox logoZallevia;
        private System.Windows.Forms.PictureBox splashPictureBox;
        private System.Windows.Forms.Label companyLabel;
        private System.Windows.Forms.Label softwareNameLabel;
        private System.Windows.Forms.Label descriptionLabel;

        private System.ComponentModel.Container components;
        private Label mAppVersion;
        private Label mAppCopyright;

        /// <summary>
        /// Shared by the timer thread, which sets it, and the closing thread, which waits on it.
        /// </summary>
        private ManualResetEvent mMinimumTimeElapsed;
        private System.Timers.Timer mTimer = new System.Timers.Timer();

        public SplashScreenForm(Bitmap splashImage,
                                string softwareName,
                                string description)
        {
            // The event starts signalled, so closing never waits unless SetMinimumTime was called.
            this.mMinimumTimeElapsed = new ManualResetEvent(true);
            // This must run first, because it creates the picture box and labels that are filled
            // in below.
            this.InitializeComponent();
            this.splashPictureBox.Image = splashImage;
            this.softwareNameLabel.Text = softwareName;
            this.descriptionLabel.Text = description;
        }

        /// <summary>
        /// This makes closing block until the given time has passed since the call. Example: 2000
        /// gives at least two seconds on screen. The interval must be positive. Each call adds one
        /// more Elapsed handler.
        /// </summary>
        public void SetMinimumTime(int milliseconds)
        {
            // Resetting before the timer starts means a close that comes right after this call
            // waits instead of passing through.
            this.mMinimumTimeElapsed.Reset();
            this.mTimer.Interval = milliseconds ;
            this.mTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimer);
            this.mTimer.Start();
        }

        #region Code générale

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

        /// <summary>
        /// Besides the fixed 640x480 layout with scaling off, this hooks up the FormClosing handler
        /// that does the wait.
        /// </summary>
        private void InitializeComponent()
        {
            this.logoZallevia = new System.Windows.Forms.PictureBox();
            this.splashPictureBox = new System.Windows.Forms.PictureBox();
            this.companyLabel = new System.Windows.Forms.Label();
            this.softwareNameLabel = new System.Windows.Forms.Label();
            this.descriptionLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.logoZallevia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splashPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // logoZallevia
            // 
            this.logoZallevia.Image = global::RaltaLia.App.Properties.Resources.zalleviaLogo;
            this.logoZallevia.Location = new System.Drawing.Point(488, 81);
            this.logoZallevia.Name = "logoZallevia";
            this.logoZallevia.Size = new System.Drawing.Size(140, 32);
            this.logoZallevia.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.logoZallevia.TabIndex = 0;
            this.logoZallevia.TabStop = false;
            // 
            // splashPictureBox
            // 
            this.splashPictureBox.Location = new System.Drawing.Point(0, 122);
            this.splashPictureBox.Name = "splashPictureBox";
            this.splashPictureBox.Size = new System.Drawing.Size(640, 320);
            this.splashPictureBox.TabIndex = 1;
            this.splashPictureBox.TabStop = false;
            // 
            // companyLabel
            // 
            this.companyLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.companyLabel.Location = new System.Drawing.Point(14, 450);
            this.companyLabel.Name = "companyLabel";
            this.companyLabel.Size = new System.Drawing.Size(171, 24);
            this.companyLabel.TabIndex = 2;
            this.companyLabel.Text = "Zallevia Didactic";
            // 
            // softwareNameLabel
            // 
            this.softwareNameLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.softwareNameLabel.Location = new System.Drawing.Point(10, 48);
            this.softwareNameLabel.Name = "softwareNameLabel";
            this.softwareNameLabel.Size = new System.Drawing.Size(420, 39);
            this.softwareNameLabel.TabIndex = 3;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.descriptionLabel.Location = new System.Drawing.Point(12, 86);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(420, 32);
            this.descriptionLabel.TabIndex = 4;
            // 
            // SplashScreenForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.softwareNameLabel);
            this.Controls.Add(this.companyLabel);
            this.Controls.Add(this.splashPictureBox);
            this.Controls.Add(this.logoZallevia);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreenForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GalraDor";
            this.FormClosing += new FormClosingEventHandler(this.SplashScreenForm_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.logoZallevia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splashPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// System.Timers.Timer raises this on a pool thread, which is what lets it release the UI
        /// thread blocked in Closing.
        /// </summary>
        private void OnTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The timer repeats by default, so stopping it here makes it fire only once.
            this.mTimer.Stop();
            this.mMinimumTimeElapsed.Set();
        }

        /// <summary>
        /// This blocks the closing thread, usually the UI thread, until the minimum time has
        /// elapsed. The splash does not repaint while it waits.
        /// </summary>
        private void SplashScreenForm_Closing(object sender, CancelEventArgs e)
        {
            this.mMinimumTimeElapsed.WaitOne();
        }
    }
}
