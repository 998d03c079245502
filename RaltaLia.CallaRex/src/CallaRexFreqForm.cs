/*
 * Shows a small topmost window with the module's current VCO frequency in GHz. When the window
 * becomes visible, it puts the module into StartCalibration and asks the settings panel to unlock
 * one of settings 3 and 4, according to the mode in settings[2]. It then starts a 250 ms timer
 * whose ticks copy CurrentVCOFreq into the label. Hiding the window stops the timer, and a user
 * close is turned into a hide that locks settings 3 and 4 again. ShowMessage is a separate
 * OK/Cancel prompt that keeps appearing until it is accepted once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using System.Threading;

using RaltaLia.Localization;

using RaltaLia.Windows.Forms;

using RaltaLia.CallaRex.Resources.Translation;

namespace RaltaLia.CallaRex
{
	/// <summary>
	/// FrequencyMeterForm.
	/// </summary>
	public class CallaRexFreqForm : LVForm, ITranslatableContainer
	{
		private System.Windows.Forms.Timer displayTimer;
		private bool showStartMessage = true;
		private System.ComponentModel.IContainer components;
		private LVLanguagePropertyProvider languageProvider;
		private LVLabel labelFreq;
		private LVLabel labelUnits;
		
		public CallaRexFreqForm()
		{
			// InitializeComponent must run first because it creates languageProvider, which is
			// then registered for this form before SetLanguage applies the current UI culture.
			InitializeComponent();

			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
			SetLanguage(Thread.CurrentThread.CurrentUICulture.Name); 
			

			// This is the timer that drives the display of the sensors
			//
			displayTimer = new System.Windows.Forms.Timer();
			displayTimer.Tick += new EventHandler(OnDisplayTimer);
			displayTimer.Interval = 250;	

		}

		
		public System.Resources.ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		
		/// <summary>
		/// Shows the start prompt until the user answers OK once; after that it returns OK without
		/// showing anything. Cancel leaves the flag set, so the prompt comes back on the next call.
		/// </summary>
		public DialogResult ShowMessage()
		{
			DialogResult result = DialogResult.OK;

			if (showStartMessage)
			{
				result = MessageBox.Show(Strings.LKEY_205, Strings.LKEY_202, MessageBoxButtons.OKCancel);
				if (result == DialogResult.OK)
				{
					showStartMessage = false;
				}
			}
			return result;
		}

		// ------ OnClosing -----------------------
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Settings 3 and 4 are made read-only on every close attempt, whatever the reason, and
			// the grid is refreshed at the end to show this.
			CallaRex app = CallaRex.GetApp();
			LVCommonSettings settings = ((CallaRexModule)CallaRex.GetApp().CurrentModule).Settings;
			LVSetting freq10MHzSetting = settings[3];
			((CallaRexModuleFrm)app.MainForm).SettingsPanel.SetSettingReadOnly(true, 
				freq10MHzSetting.Name, freq10MHzSetting.Category);

			freq10MHzSetting = settings[4];
			((CallaRexModuleFrm)app.MainForm).SettingsPanel.SetSettingReadOnly(true, 
				freq10MHzSetting.Name, freq10MHzSetting.Category);
			// If the args are not FormClosingEventArgs, the close is treated as a user close. A
			// user close is cancelled and turned into Hide, so the same instance can be shown
			// again. Other close reasons let the form really close.
			FormClosingEventArgs closingArgs = e as FormClosingEventArgs;
			if (closingArgs == null || closingArgs.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true; 
				Hide();	
			}
			((CallaRexModuleFrm)app.MainForm).SettingsPanel.RefreshGrid();
		} // ------ OnClosing -----------------------

		// --- CallaRexFreqForm_VisibleChanged -------
		//
		private void CallaRexFreqForm_VisibleChanged(object sender, System.EventArgs e)
		{
			CallaRex app = CallaRex.GetApp();
			CallaRexModule module = (CallaRexModule)app.CurrentModule;
			if (module == null)
			{
				return;
			}

			if (Visible) 
			{
				// Showing the form reapplies the split between settings 3 and 4, using the mode
				// held in settings[2] as the argument.
				module.FrequencyState = CallaRexModule.FreqState.StartCalibration;
				LVSetting freqSetting = module.Settings[2];
				((CallaRexModuleFrm)app.MainForm).SettingsPanel.SetFrequencyControlReadOnly((int)freqSetting.Value);
				((CallaRexModuleFrm)app.MainForm).SettingsPanel.RefreshGrid();
				displayTimer.Start();
			}
			else 
			{
				displayTimer.Stop();
			}
		}

		private delegate void OnDisplayTimerDelegate(object o, EventArgs ev);

		// ---- OnDisplayTimer ------
		// Called when the display timer gets triggered.
		//
		private void OnDisplayTimer(object o, EventArgs ev)
		{
			CallaRexModule module = (CallaRexModule) CallaRex.GetApp().CurrentModule;

			try
			{
				// If the control that needs updating is a different thread,
				// execute Invoke by passing in a reference to the delegate
				if (labelFreq != null && labelFreq.InvokeRequired)
				{
					System.Delegate updateTrapped = new OnDisplayTimerDelegate(OnDisplayTimer);
					labelFreq.BeginInvoke(updateTrapped, new object[]{o, ev} );
				}
				else
				{
					// The "#0.0000" format keeps at least one integer digit and four decimals, so
					// 2.5 shows as 2.5000 and 1.23456 as 1.2346.
					if (labelFreq != null) labelFreq.Text = module.CurrentVCOFreq.ToString("#0.0000");
				}
			}
			catch( Exception e )
			{
				System.Diagnostics.Trace.WriteLine("CallaRexFreqForm.SetFrequencyValue:" + e.Message);
			}
		}

		#region Windows Forms Designer generated code ------

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.labelFreq = new RaltaLia.Windows.Forms.LVLabel();
			this.labelUnits = new RaltaLia.Windows.Forms.LVLabel();
			this.SuspendLayout();
			this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\CallaRex0.chm";
			// 
			// labelFreq
			// 
			this.labelFreq.BackColor = System.Drawing.Color.Black;
			this.labelFreq.Font = new System.Drawing.Font("MS Reference Sans Serif", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelFreq.ForeColor = System.Drawing.Color.Lime;
			this.labelFreq.Location = new System.Drawing.Point(12, 9);
			this.labelFreq.Name = "labelFreq";
			this.labelFreq.Size = new System.Drawing.Size(145, 70);
			this.labelFreq.TabIndex = 0;
			this.labelFreq.Text = "0.0000";
			this.labelFreq.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelUnits
			// 
			this.labelUnits.BackColor = System.Drawing.Color.Black;
			this.labelUnits.Font = new System.Drawing.Font("MS Reference Sans Serif", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelUnits.ForeColor = System.Drawing.Color.Lime;
			this.labelUnits.Location = new System.Drawing.Point(157, 9);
			this.labelUnits.Name = "labelUnits";
			this.labelUnits.Size = new System.Drawing.Size(80, 70);
			this.labelUnits.TabIndex = 1;
			this.labelUnits.Text = "GHz";
			this.labelUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CallaRexFreqForm
			// 
			this.ClientSize = new System.Drawing.Size(249, 89);
			this.Controls.Add(this.labelUnits);
			this.Controls.Add(this.labelFreq);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.HelpFileName = "CallaRex0.chm";
			this.HelpKeyword = "html/Instruments Menu.htm";
			this.mHelpProvider.SetHelpKeyword(this, "html/Instruments Menu.htm");
			this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\CallaRex0.chm";
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CallaRexFreqForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Frequency Meter";
			this.TopMost = true;
			this.languageProvider.SetTranslationID(this, "LKEY_202");
			this.VisibleChanged += new System.EventHandler(this.CallaRexFreqForm_VisibleChanged);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
			this.ResumeLayout(false);

		}

		
		#endregion
	} // ----- FrequencyMeterForm ----------------


}
