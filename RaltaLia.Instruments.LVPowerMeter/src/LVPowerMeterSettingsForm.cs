using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Instruments.LVPowerMeter
{
	/// <summary>
	/// Settings panel of the power meter component.
	/// </summary>
	public class LVPowerMeterSettingsForm : LVSettingsPanel, ITranslatableContainer
	{
		private System.ComponentModel.IContainer components;

		private PropertyBag powerMeterLin;
		private PropertyBag powerMeterLog;
		private PropertyBag rangeSelected;

		private LVLanguagePropertyProvider languageProvider;

		/// <summary>
		/// Instantiate the lvpowermeter setting manager.
		/// </summary>
		public LVPowerMeterSettingsForm()
		{
			InitializeComponent();
			this.propertyGrid.ToolbarVisible = false;
			this.propertyGrid.HelpVisible = false;

			// Registers this form with its language provider so the translation code can find it;
			// this must happen before SetLanguage.
			LVLanguage.LanguagePropertyProviderHashtable.Add( this,this.languageProvider );

			base.SetLanguage( System.Threading.Thread.CurrentThread.CurrentUICulture.Name );
		}

		public System.Resources.ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager( System.Reflection.Assembly.GetExecutingAssembly() );
		}

		/// <summary>
		/// This method handles the settings changed event from settings form.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="args">Event arguments.</param>
		public void OnSettingsChanged( object sender, EventArgs args ) 
		{
			// Nothing changes while no module is loaded; the grid keeps its current bag.
			LVModule module = LVPowerMeter.GetApp().Module;
			if ( module != null ) {
				// Log mode shows the bag with the log range options, any other mode shows the
				// linear bag.
				if ( (LVPowerMeterSettings.Mode)module.Settings[ (int) LVPowerMeterSettings.Setting.Mode ].Value == LVPowerMeterSettings.Mode.Log )
					this.rangeSelected = this.powerMeterLog;
				else 
					this.rangeSelected = this.powerMeterLin;

				// Reassigning SelectedObject makes the grid rebuild its rows for the new bag.
				this.propertyGrid.SelectedObject = rangeSelected;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( this.components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Initializes the property grid with an object that will represent the setting of the component.
		/// Also creates the property bags for the linear and logarithmic modes.
		/// </summary>
		protected override PropertyBag InitializePropertyGrid()
		{
			// Without an app or a loaded module both bags stay null and this returns the current
			// rangeSelected, null on the first call.
			if ( LVPowerMeter.GetApp() != null && LVPowerMeter.GetApp().Module != null ) {
                // Each bag gets the shared "PowerMeter" section first, then the section for its
                // own mode.
                this.powerMeterLog = new PropertyBag();

				ActivateSection( LVPowerMeter.GetApp().Module.Settings, this.powerMeterLog, new LVSettingCategory( "PowerMeter" ) );
				ActivateSection( LVPowerMeter.GetApp().Module.Settings, this.powerMeterLog, new LVSettingCategory( "PowerMeterLog" ) );

				this.powerMeterLin  = new PropertyBag();
                ActivateSection( LVPowerMeter.GetApp().Module.Settings, this.powerMeterLin, new LVSettingCategory( "PowerMeter" ) );
				ActivateSection( LVPowerMeter.GetApp().Module.Settings, this.powerMeterLin, new LVSettingCategory( "PowerMeterLin" ) );

				// Picks the starting bag from the stored mode with the same test as
				// OnSettingsChanged; the two must stay in step.
				if ( (LVPowerMeterSettings.Mode)LVPowerMeter.GetApp().Module.Settings[ (int) LVPowerMeterSettings.Setting.Mode ].Value == LVPowerMeterSettings.Mode.Log )
					this.rangeSelected = this.powerMeterLog;
				else 
					this.rangeSelected = this.powerMeterLin;
			}
			return rangeSelected;
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.languageProvider = new LVLanguagePropertyProvider( this.components );
			this.SuspendLayout();
			// 
			// propertyGrid
			// 
			this.propertyGrid.HelpVisible = true;
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.Size = new System.Drawing.Size(160, 145);
			this.propertyGrid.Text = "";
			this.propertyGrid.ToolbarVisible = true;
			// 
			// LVPowerMeterSettingsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(160, 151);
			this.ControlBox = false;
			this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
				| WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
				| WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
				| WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
			this.DockPadding.Bottom = 3;
			this.DockPadding.Top = 3;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Location = new System.Drawing.Point(200, 200);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVPowerMeterSettingsForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide;
			this.ShowInTaskbar = false;
			this.Text = "Settings";
			this.ResumeLayout(false);

		}
		#endregion

	}
}
