/*
 * Form for the microwave power meter module. On Initialize it fetches the controller, seeds the
 * Gain setting from the controller's ADC4 gain, turns RF power on and, in program mode 1, adds AC
 * and DC test buttons. Each timer tick asks the controller for a reading. The test buttons put the
 * controller into a fixed AC or DC state, and the module reads TsBtnACCheck and TsBtnDCCheck to
 * stop regulating while either is checked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Resources;
using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;

using RaltaLia.Instruments.LVPowerMeter;

namespace RaltaLia.CallaRex.LVPowerMeterMW
{
    public class LVPowerMeterMWModuleForm : LVPowerMeterModuleForm
    {
#region Members
        /// <summary>
        /// Set in Initialize; OnTick and the button handler use it, so they depend on Initialize
        /// having run.
        /// </summary>
        private IMWDaiController moduleMW;

        private ToolStripButton tsBtnAC;
        private ToolStripButton tsBtnDC;

        private System.ComponentModel.IContainer components;
#endregion

#region Accessor
		/// <summary>
		/// False when the buttons were never created, that is outside program mode 1.
		/// </summary>
		public bool TsBtnACCheck
		{
			get{return this.tsBtnAC != null && this.tsBtnAC.Checked;}
		}

		public bool TsBtnDCCheck
		{
			get{return this.tsBtnDC != null && this.tsBtnDC.Checked;}
		}
#endregion

#region Constructors

		public LVPowerMeterMWModuleForm(IntPtr hParent)
			: base(hParent)
		{
			InitializeComponent();
		}
#endregion


#region Methods
        /// <summary>
        /// Only port 4 with gain 1, 2 or 4 is accepted; anything else is ignored. Writing
        /// Settings[(int)LVPowerMeterSettings.Setting.Gain] raises the module's gain handler.
        /// </summary>
        public override void SetMWGain(int port, int gain)
        {
			LVModule module = this.powerMeter.Module;
			if (port == 4)
			{
				if (gain == 1 || gain == 2 || gain == 4)
				{
					module.Settings[(int)LVPowerMeterSettings.Setting.Gain].Value = gain;
				}
			}
		}

		protected override void Initialize()
		{
			base.Initialize ();

			// The controller comes from the module's AcqFactory rather than a connection of the
			// form's own.
			IFactory moduleFactory = ((LVModule)this.powerMeter.Module).AcqFactory;

			moduleMW = (IMWDaiController)moduleFactory.GetInstanceOf(typeof(IMWDaiController));

			((LVModule)this.powerMeter.Module).Settings[(int)LVPowerMeterSettings.Setting.Gain].Value = (int)moduleMW.GetADC4Gain();
			((LVModule)this.powerMeter.Module).Settings[(int)LVPowerMeterSettings.Setting.RFPower].Value = true;

			// Buttons are created only if ProgramMode is already 1 at this point; their Click goes
			// to OnToolstripBtnClick.
			if( ((LVPowerMeterMWModule)LVPowerMeter.GetApp().Module).ProgramMode == 1 )
			{
				//------------------
				//Toolbar  + 2 button
				//------------------
				this.tsBtnAC								= new ToolStripButton ();
				this.tsBtnAC.CheckOnClick					= true;
				this.tsBtnAC.DisplayStyle					= ToolStripItemDisplayStyle.Image;
				this.tsBtnAC.Image							= Properties.Resources.AC;
				this.tsBtnAC.ImageTransparentColor			= Color.Magenta;
				this.tsBtnAC.Name							= "tsBtnAC";
				this.tsBtnAC.Size							= new Size(23, 22);
				this.tsBtnAC.Tag							= "View.AC";
				this.tsBtnAC.Text							= "AC mode";
				this.tsBtnAC.Click							+= new EventHandler(this.OnToolstripBtnClick);

				this.AddToolbarButton(tsBtnAC);

				this.tsBtnDC								= new ToolStripButton ();
				this.tsBtnDC.CheckOnClick					= true;
				this.tsBtnDC.DisplayStyle					= ToolStripItemDisplayStyle.Image;
				this.tsBtnDC.Image							= Properties.Resources.DC;
				this.tsBtnDC.ImageTransparentColor			= Color.Magenta;
				this.tsBtnDC.Name							= "tsBtnDC";
				this.tsBtnDC.Size							= new Size(23, 22);
				this.tsBtnDC.Tag							= "View.DC";
				this.tsBtnDC.Text							= "DC mode";
				this.tsBtnDC.Click							+= new EventHandler(this.OnToolstripBtnClick);

				this.AddToolbarButton(tsBtnDC);
            }
			 
			//Module Version Info
			FileVersionInfo fileVersionInfo  = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
			// The build part of the version is counted as days from a fixed base date; only the
			// resulting year is stored, alongside the product version.
			DateTime dt = new DateTime(2000,1,1);
			dt = dt.AddDays(fileVersionInfo.ProductBuildPart);

			LVPowerMeterAppSettings appSettings = (LVPowerMeterAppSettings)((LVApp)LVPowerMeter.GetApp()).Settings;
			appSettings[LVPowerMeterAppSettings.Setting.Version].Value = fileVersionInfo.ProductVersion;
			appSettings[LVPowerMeterAppSettings.Setting.ToYear].Value = dt.Year;
        }

        /// <summary>
        /// Requests a new reading from the controller on every tick.
        /// </summary>
        protected override void OnTick(object sender, EventArgs e)
        {
            moduleMW.AskPowerMeterData();
        }

        /// <summary>
        /// AC checked: unchecks DC, sets AC gain and factor to 1, zeroes the DAC word, then sends
        /// the AC source. AC unchecked: AC gain 0, factor 1. Setting the other button's Checked in
        /// code does not raise its Click, so the other branch does not run.
        /// </summary>
        protected override void OnToolstripBtnClick(object sender, EventArgs e)
        {
            string tag = (string)((ToolStripButton)sender).Tag;
            if (tag == "View.AC" && tsBtnAC != null)
            {
                if (tsBtnAC.Checked == true)
                {
                    this.tsBtnDC.Checked = false;
                    moduleMW.SetPowerMeterACGain(1.0f);
                    moduleMW.SetPowerMeterACFact(1.0f);
                    moduleMW.SendToDAC(new byte[3], 3, 0);
                    moduleMW.SendACSource();
                }
                else
                {
                    moduleMW.SetPowerMeterACGain(0.0f);
                    moduleMW.SetPowerMeterACFact(1.0f);
                    moduleMW.SendACSource();
                }
            }
            // DC checked: unchecks AC, sets AC gain 0 and factor 1, then sends a fixed DAC word.
            // DC unchecked: sends a zero DAC word. The DC branch returns without calling the base
            // handler, while AC clicks and other tags fall through to it.
            if (tag == "View.DC" && tsBtnDC != null)
            {
                if (tsBtnDC.Checked == true)
                {
                    this.tsBtnAC.Checked = false;
                    moduleMW.SetPowerMeterACGain(0.0f);
                    moduleMW.SetPowerMeterACFact(1.0f);
                    moduleMW.SendACSource();
                    moduleMW.SendToDAC(new byte[] { 0xff, 0xff, 0xf0 }, 3, 0);
                }
                else
                {
                    moduleMW.SendToDAC(new byte[3], 3, 0);
                }
                return;
            }
            base.OnToolstripBtnClick(sender, e);
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de composants
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
#endregion
    }

}
