/*
 * Shows a current reading and a voltage reading in a dockable window, each as a large value label,
 * a unit label, a black backing label and a continuous progress bar. Callers push text and bar
 * values through the properties, whose setters pass through helpers that marshal the write onto
 * the control's thread with BeginInvoke when needed. The unit labels are filled from the
 * application's main form, which must be an LVAmVoltmeterModuleForm, by Initialize and again by
 * OnSettingsChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVAmVoltmeter
{
	/// <summary>
	/// Represents a form that displays the current and voltage readings.
	/// </summary>
	public class LVAmVoltmeterDisplayForm : WeifenLuo.WinFormsUI.Docking.DockContent
	{
		private System.Windows.Forms.Label displayALabel;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
		/// <summary>
		/// Black backing behind the value and unit labels; it is added to Controls last, so it sits
		/// at the back of the z-order.
		/// </summary>
		private System.Windows.Forms.Label emptyBackALabel;
		private RaltaLia.Windows.Forms.LVLabel unitsALabel;
		private System.Windows.Forms.ProgressBar progressBarAPercent;
		private System.Windows.Forms.ProgressBar progressBarVPercent;
		private RaltaLia.Windows.Forms.LVLabel unitsVLabel;
		private System.Windows.Forms.Label displayVLabel;
		private System.Windows.Forms.Label emptyBackVLabel;
		/// <summary>
		/// Owns languageProvider, so disposing it in Dispose also releases the provider.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Instantiates the window.
		/// </summary>
		public LVAmVoltmeterDisplayForm()
		{
			this.InitializeComponent();
			// Must follow InitializeComponent, because languageProvider is still null before that;
			// the hashtable is keyed by this form instance.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);
		}

		/// <summary>
		/// Initializes the display field.
		/// </summary>
		public void Initialize()
		{
			// Throws InvalidCastException if the main form is not an LVAmVoltmeterModuleForm, so
			// call this only once that form exists.
			UpdateAUnits();
			UpdateVUnits();
		}

		/// <summary>
		/// Gets or sets the value shown in the integer field.
		/// </summary>
		public String DisplayAValue
		{
			get
			{
				// Reads Text directly, so right after a cross-thread set it can still return the
				// old value until the queued BeginInvoke runs.
				return this.displayALabel.Text;
			}
			set
			{
				this.SetLabelThreadSafe(displayALabel, value);
			}
		}

		/// <summary>
		/// Gets or sets the value shown in the integer field.
		/// </summary>
		public String DisplayVValue
		{
			get
			{
				return this.displayVLabel.Text;
			}
			set
			{
				this.SetLabelThreadSafe(displayVLabel, value);
			}
		}

		/// <summary>
		/// Sets the value shown by the progress bar.
		/// </summary>
		public float ProgressBarAValue
		{
			set
			{
				// ProgressBar.Value throws outside Minimum..Maximum, so the value is clamped
				// first; with a 0..100 range, 130.7 gives 100, -5 gives 0, and 42.9 is truncated
				// to 42.
				if( value < this.progressBarAPercent.Minimum )
					this.SetProgressBarThreadSafe(this.progressBarAPercent, this.progressBarAPercent.Minimum);
				else if( value > this.progressBarAPercent.Maximum )
					this.SetProgressBarThreadSafe(this.progressBarAPercent, this.progressBarAPercent.Maximum);
				else
					this.SetProgressBarThreadSafe(this.progressBarAPercent, (int) value);
			}
		}

		/// <summary>
		/// Sets the value shown by the progress bar.
		/// </summary>
		public float ProgressBarVValue
		{
			set
			{
				if( value < this.progressBarVPercent.Minimum )
					this.SetProgressBarThreadSafe( this.progressBarVPercent, this.progressBarVPercent.Minimum);
				else if( value > this.progressBarVPercent.Maximum )
					this.SetProgressBarThreadSafe( this.progressBarVPercent, this.progressBarVPercent.Maximum );
				else
					this.SetProgressBarThreadSafe( this.progressBarVPercent, (int)value  );
			}
		}

		/// <summary>
		/// Sets the A color used for the foreground text.
		/// </summary>
		public Color TextAColor
		{
			set
			{
				// Not marshaled like the value setters, so set this only from the form's own
				// thread.
				this.displayALabel.ForeColor = value;
			}
		}

		/// <summary>
		/// Sets the V color used for the foreground text.
		/// </summary>
		public Color TextVColor
		{
			set
			{
				this.displayVLabel.ForeColor = value;
			}
		}
	
		/// <summary>
		/// Sets the color of the progress bar.
		/// </summary>
		public Color BarAColor
		{
			set
			{
				this.progressBarAPercent.ForeColor = value;
			}
		}

		/// <summary>
		/// Sets the color of the progress bar.
		/// </summary>
		public Color BarVColor
		{
			set
			{
				this.progressBarVPercent.ForeColor = value;
			}
		}

		/// <summary>
		/// Handles 'SettingsChanged' events.
		/// </summary>
		public void OnSettingsChanged(object sender, System.EventArgs e)
		{
			// Matches the EventHandler signature so it can be attached to a settings-changed
			// event; it refreshes both unit labels.
			UpdateAUnits();
			UpdateVUnits();
		}

		/// <summary>
		/// Dispose method
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Updates the A units to take the current ones from the Settings.
		/// </summary>
		protected void UpdateAUnits()
		{
			// The units are read on the calling thread; only the label write is marshaled.
			SetLabelThreadSafe(unitsALabel, ( ( LVAmVoltmeterModuleForm ) LVAmVoltmeter.GetApp().MainForm ).GetAUnits() );
		}

		/// <summary>
		/// Updates the V units to take the current ones from the Settings.
		/// </summary>
		protected void UpdateVUnits()
		{
			SetLabelThreadSafe(unitsVLabel, ((LVAmVoltmeterModuleForm)LVAmVoltmeter.GetApp().MainForm).GetVUnits());
		}

		#region Form Designer stuff
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.displayALabel = new System.Windows.Forms.Label();
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.unitsALabel = new RaltaLia.Windows.Forms.LVLabel();
			this.emptyBackALabel = new System.Windows.Forms.Label();
			this.progressBarAPercent = new System.Windows.Forms.ProgressBar();
			this.progressBarVPercent = new System.Windows.Forms.ProgressBar();
			this.unitsVLabel = new RaltaLia.Windows.Forms.LVLabel();
			this.displayVLabel = new System.Windows.Forms.Label();
			this.emptyBackVLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\PinDiodeBias0.chm";
			// 
			// displayALabel
			// 
			this.displayALabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.displayALabel.BackColor = System.Drawing.Color.Black;
			this.displayALabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 60F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(0)));
			this.displayALabel.ForeColor = System.Drawing.Color.Lime;
			this.displayALabel.Location = new System.Drawing.Point(34, 11);
			this.displayALabel.Name = "displayALabel";
			this.displayALabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.displayALabel.Size = new System.Drawing.Size(330, 61);
			this.displayALabel.TabIndex = 1;
			this.displayALabel.Text = "0.0";
			this.displayALabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.displayALabel.UseMnemonic = false;
			// 
			// unitsALabel
			// 
			this.unitsALabel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.unitsALabel.BackColor = System.Drawing.Color.Black;
			this.unitsALabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 34F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(0)));
			this.unitsALabel.ForeColor = System.Drawing.Color.White;
			this.unitsALabel.Location = new System.Drawing.Point(358, 12);
			this.unitsALabel.Name = "unitsALabel";
			this.unitsALabel.Size = new System.Drawing.Size(146, 39);
			this.unitsALabel.TabIndex = 2;
			this.unitsALabel.Text = "dB";
			this.unitsALabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// emptyBackALabel
			// 
			this.emptyBackALabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.emptyBackALabel.BackColor = System.Drawing.Color.Black;
			this.emptyBackALabel.CausesValidation = false;
			this.emptyBackALabel.Enabled = false;
			this.emptyBackALabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.emptyBackALabel.Location = new System.Drawing.Point(11, 7);
			this.emptyBackALabel.Name = "emptyBackALabel";
			this.emptyBackALabel.Size = new System.Drawing.Size(660, 69);
			this.emptyBackALabel.TabIndex = 0;
			this.emptyBackALabel.UseMnemonic = false;
			// 
			// progressBarAPercent
			// 
			this.progressBarAPercent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBarAPercent.ForeColor = System.Drawing.Color.Green;
			this.progressBarAPercent.Location = new System.Drawing.Point(11, 79);
			this.progressBarAPercent.Name = "progressBarAPercent";
			this.progressBarAPercent.Size = new System.Drawing.Size(660, 34);
			this.progressBarAPercent.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progressBarAPercent.TabIndex = 5;
			this.progressBarAPercent.Value = 30;
			// 
			// progressBarVPercent
			// 
			this.progressBarVPercent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBarVPercent.ForeColor = System.Drawing.Color.Green;
			this.progressBarVPercent.Location = new System.Drawing.Point(11, 192);
			this.progressBarVPercent.Name = "progressBarVPercent";
			this.progressBarVPercent.Size = new System.Drawing.Size(660, 33);
			this.progressBarVPercent.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progressBarVPercent.TabIndex = 9;
			this.progressBarVPercent.Value = 30;
			// 
			// unitsVLabel
			// 
			this.unitsVLabel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.unitsVLabel.BackColor = System.Drawing.Color.Black;
			this.unitsVLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 34F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(0)));
			this.unitsVLabel.ForeColor = System.Drawing.Color.White;
			this.unitsVLabel.Location = new System.Drawing.Point(358, 125);
			this.unitsVLabel.Name = "unitsVLabel";
			this.unitsVLabel.Size = new System.Drawing.Size(146, 39);
			this.unitsVLabel.TabIndex = 8;
			this.unitsVLabel.Text = "dB";
			this.unitsVLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// displayVLabel
			// 
			this.displayVLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.displayVLabel.BackColor = System.Drawing.Color.Black;
			this.displayVLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 60F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(0)));
			this.displayVLabel.ForeColor = System.Drawing.Color.Lime;
			this.displayVLabel.Location = new System.Drawing.Point(34, 124);
			this.displayVLabel.Name = "displayVLabel";
			this.displayVLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.displayVLabel.Size = new System.Drawing.Size(330, 61);
			this.displayVLabel.TabIndex = 7;
			this.displayVLabel.Text = "0.0";
			this.displayVLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.displayVLabel.UseMnemonic = false;
			// 
			// emptyBackVLabel
			// 
			this.emptyBackVLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.emptyBackVLabel.BackColor = System.Drawing.Color.Black;
			this.emptyBackVLabel.CausesValidation = false;
			this.emptyBackVLabel.Enabled = false;
			this.emptyBackVLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.emptyBackVLabel.Location = new System.Drawing.Point(11, 120);
			this.emptyBackVLabel.Name = "emptyBackVLabel";
			this.emptyBackVLabel.Size = new System.Drawing.Size(660, 69);
			this.emptyBackVLabel.TabIndex = 6;
			this.emptyBackVLabel.UseMnemonic = false;
			// 
			// LVAmVoltmeterDisplayForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(682, 235);
			this.ControlBox = false;
			this.Controls.Add(this.progressBarVPercent);
			this.Controls.Add(this.unitsVLabel);
			this.Controls.Add(this.displayVLabel);
			this.Controls.Add(this.emptyBackVLabel);
			this.Controls.Add(this.progressBarAPercent);
			this.Controls.Add(this.unitsALabel);
			this.Controls.Add(this.displayALabel);
			this.Controls.Add(this.emptyBackALabel);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.HelpFileName = "PinDiodeBias0.chm";
			this.HelpKeyword = "html/Display.htm";
			this.mHelpProvider.SetHelpKeyword(this, "html/Display.htm");
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\PinDiodeBias0.chm";
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(682, 235);
			this.Name = "LVAmVoltmeterDisplayForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// For safe cross thread use
		/// </summary>
		private delegate void SetLabelDelegate(Control c, string text);

		/// <summary>
		/// This method handles safe cross thrread communication
		/// </summary>
		private void SetLabelThreadSafe(Control c, string text)
		{
			// A null control is silently ignored.
			if (c != null)
			{
				// BeginInvoke queues this same method on the control's thread and returns at once;
				// there InvokeRequired is false, so the second pass sets Text.
				if (c.InvokeRequired)
					c.BeginInvoke(new SetLabelDelegate(SetLabelThreadSafe), new Object[] { c, text });
				else
					c.Text = text;
			}
		}

		/// <summary>
		/// For safe cross thread use
		/// </summary>
		private delegate void SetProgressBarDelegate(ProgressBar pb, int percent);

		/// <summary>
		/// This method handles safe cross thread communication
		/// </summary>
		private void SetProgressBarThreadSafe(ProgressBar pb, int percent)
		{
			if (pb != null)
			{
				// Same pattern as the label helper; the value is already clamped by the callers.
				if (pb.InvokeRequired)
					pb.BeginInvoke(new SetProgressBarDelegate(SetProgressBarThreadSafe), new Object[] { pb, percent });
				else 
					pb.Value = percent;
			}
		}
	}
}
