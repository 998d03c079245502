/*
 * Defines a borderless, centered splash form with a drop shadow. SetMinimumTime makes any close
 * wait until the timer elapses.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
namespace RaltaLia.CallaRex
{
	public class CallaRexSplashScreen : Form
	{
		private ManualResetEvent shouldWait;
		private System.Timers.Timer timer = new System.Timers.Timer();
		private IContainer components = null;
		private System.Windows.Forms.Label softwareLabel;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.PictureBox logoZallevia;
		private System.Windows.Forms.Label companyLabel;
		private System.Windows.Forms.PictureBox pictureBoxSplash;
		private const int CS_DROPSHADOW = 0x20000;
		public CallaRexSplashScreen()
		{
			// The event starts signaled, so closing is not delayed unless SetMinimumTime is
			// called.
			shouldWait = new ManualResetEvent(true);
			InitializeComponent();
		}
		public void SetMinimumTime(int milliseconds)
		{
			// Closing blocks from here until the timer's Elapsed handler signals the event.
			shouldWait.Reset();

			timer.Interval = milliseconds;
			timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimer);
			timer.Start();
		}
		private void OnTimer(object sender, System.Timers.ElapsedEventArgs e)
		{
			timer.Stop();
			// Runs on a timer thread, so this releases a close that is waiting on the UI thread.
			shouldWait.Set();
		}
		private void CallaRexSplashScreen_Closing(Object sender, FormClosingEventArgs e)
		{
			// Blocks the close until the minimum time has passed.
			shouldWait.WaitOne();
		}
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ClassStyle = cp.ClassStyle + CS_DROPSHADOW;
				return cp;
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.softwareLabel = new System.Windows.Forms.Label();
			this.labelTitle = new System.Windows.Forms.Label();
			this.logoZallevia = new System.Windows.Forms.PictureBox();
			this.companyLabel = new System.Windows.Forms.Label();
			this.pictureBoxSplash = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.logoZallevia)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSplash)).BeginInit();
			this.SuspendLayout();
			// 
			// softwareLabel
			// 
			this.softwareLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.softwareLabel.Location = new System.Drawing.Point(10, 48);
			this.softwareLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.softwareLabel.Name = "softwareLabel";
			this.softwareLabel.Size = new System.Drawing.Size(218, 39);
			this.softwareLabel.TabIndex = 4;
			this.softwareLabel.Text = "CALLAREX";
			// 
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelTitle.Location = new System.Drawing.Point(12, 87);
			this.labelTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(398, 32);
			this.labelTitle.TabIndex = 5;
			this.labelTitle.Text = "Microwave Technology Training System";
			// 
			// logoZallevia
			// 
			this.logoZallevia.Image = global::RaltaLia.CallaRex.Properties.Resources.zalleviaLogo;
			this.logoZallevia.InitialImage = null;
			this.logoZallevia.Location = new System.Drawing.Point(488, 81);
			this.logoZallevia.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.logoZallevia.Name = "logoZallevia";
			this.logoZallevia.Size = new System.Drawing.Size(140, 32);
			this.logoZallevia.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.logoZallevia.TabIndex = 6;
			this.logoZallevia.TabStop = false;
			// 
			// companyLabel
			// 
			this.companyLabel.AutoSize = true;
			this.companyLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.companyLabel.Location = new System.Drawing.Point(14, 452);
			this.companyLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.companyLabel.Name = "companyLabel";
			this.companyLabel.Size = new System.Drawing.Size(94, 19);
			this.companyLabel.TabIndex = 7;
			this.companyLabel.Text = "Zallevia Didactic";
			// 
			// pictureBoxSplash
			// 
			this.pictureBoxSplash.Image = global::RaltaLia.CallaRex.Properties.Resources.Splasher;
			this.pictureBoxSplash.Location = new System.Drawing.Point(0, 121);
			this.pictureBoxSplash.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.pictureBoxSplash.Name = "pictureBoxSplash";
			this.pictureBoxSplash.Size = new System.Drawing.Size(640, 321);
			this.pictureBoxSplash.TabIndex = 8;
			this.pictureBoxSplash.TabStop = false;
			// 
			// CallaRexSplashScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.Controls.Add(this.pictureBoxSplash);
			this.Controls.Add(this.companyLabel);
			this.Controls.Add(this.logoZallevia);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.softwareLabel);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.Name = "CallaRexSplashScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CallaRexSplashScreen";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CallaRexSplashScreen_Closing);
			((System.ComponentModel.ISupportInitialize)(this.logoZallevia)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSplash)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
