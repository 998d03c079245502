/*
 * Runs a standalone SWR meter. It reads two raw channels from a remote acquisition service over
 * .NET remoting, smooths them, and drives a display form. Main builds the module and calls
 * Initialize, which adds the form and fetches the MW controller to set the full scale. It then
 * wraps the module in an LVSWRMeter and calls StartThreads, so the controller exists before
 * acquisition callbacks begin. Each packet reaches UpdateData, which decodes it through
 * SWRMeterData.SWRFilterOut, updates two running averages and pushes a reading and a bar
 * percentage to the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;

using RaltaLia;
using RaltaLia.Instruments.LVSWRMeter;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.CallaRex;
using RaltaLia.CallaRex.LVSWRMeterMW;

namespace RaltaLia.CallaRex.LVSWRMeterMW
{
	public class LVSWRMeterMWModule : LVSWRMeterModule
	{
		private IAcqClient acqClient;
		private SWRMeterData currentData;
		private IMWDaiController moduleMW;
		private float maxScale;
		/// <summary>
		/// swrFilter holds the latest decoded value, while levelAverage and swrValue are
		/// exponential averages of it. refLevel stays zero until SetRefLevel runs, and while it is
		/// zero the displayed reading is forced to 0.
		/// </summary>
		private float swrFilter,swrValue,swrDisplayValue,refLevel,levelAverage;
		
		[STAThread]
		static void Main(String[] args)
		{
			RaltaLia.Localization.LVLanguage.InitializeResourceManager();
			if (LVApp.getLanguageFromFile("CALLAREX") != null)
				RaltaLia.Localization.LVLanguage.SetLanguage(LVApp.getLanguageFromFile("CALLAREX"));
			// With arguments, args[1] is parsed as the parent window handle and is also passed to
			// LVSWRMeter with args[0]. Without arguments, the parent handle is 0 and the default
			// remoting URL is used.
			if (args.Length >= 2)
			{
				LVSWRMeterMWModule module = new LVSWRMeterMWModule((IntPtr) Convert.ToInt32(args[1]));
				module.Initialize();
				LVSWRMeter meter = new LVSWRMeter((LVSWRMeterModule) module, args[0], args[1]);
				module.StartThreads();
				meter.run();
			}
			else
			{
				LVSWRMeterMWModule module = new LVSWRMeterMWModule((IntPtr) 0);
				module.Initialize();
				LVSWRMeter meter = new LVSWRMeter((LVSWRMeterModule) module,"tcp://localhost:"+9145.ToString()+"/CallaRexAcq.rem","");
				module.StartThreads();
				meter.run();
			}
		}

		public LVSWRMeterMWModule(IntPtr hParent) : base(hParent, new LVSWRMeterSettings())
		{
			mAcqFactory = (IFactory) Activator.GetObject(typeof(IFactory), "tcp://localhost:" + 9145.ToString() + "/CallaRexAcq.rem");
			//
			// Settings initialization
			//
			Settings[1].SettingChanged	+= new EventHandler(OnSettingsChanged);
			Settings[2].SettingChanged	+= new EventHandler(OnSettingsChanged);
		}

		~LVSWRMeterMWModule(){
		}
		
		public override void Dispose()
		{
			((LVAcqClient) acqClient).StopThread();
			base.Dispose();
		}

		public override void OnSettingsChanged(object sender, EventArgs e)
		{
			switch (((LVSetting)sender).Id)
			{
				// Scale codes 1, 2 and 4 give full scales of 3, 0.3 and 0.03, or a thousandth of
				// each when the 60 dB amplifier is on. Any other code leaves maxScale unchanged.
				// The same mapping appears in InitializeAcq.
				case 1:
					int scale = (int)Settings[1].Value;
					switch (scale)
					{
						case 1:
							maxScale = moduleMW.GetAmpli60dB() ? 0.003f : 3.0f;
							break;
						case 2:
							maxScale = moduleMW.GetAmpli60dB() ? 0.0003f : 0.3f;
							break;
						case 4:
							maxScale = moduleMW.GetAmpli60dB() ? 3e-5f : 0.03f;
							break;
					}
					break;

				case 2:
					float centerFrequency = (float) Settings[2].Value;
					// Two specific frequency values are not sent. The second is matched by
					// truncating the value times 100 to an integer.
					if (centerFrequency != 1001.7f && ((int)(centerFrequency*100) != 100063))
						moduleMW.SendSWRCF(centerFrequency);
					break;
			}
		}
		
		public override void StartInstrument(Type instrument)
		{
		}
		
		public void StartThreads()
		{
			// The client receives InitializeData and UpdateData as delegates. ResumeThread then
			// starts the callbacks.
			acqClient = new LVAcqClient(new InitializeAcq(InitializeData), new UpdateData(UpdateData));
			((LVAcqClient) acqClient).ResumeThread();
		}
		
		public override void SetRefLevel()
		{
			// The reference is the latest unsmoothed reading, not an average.
			refLevel = swrFilter;
		}
		
		public override void AskSWRFilterOut()
		{
			moduleMW.AskSWRFilterOut();
		}
		
		public override int Initialize()
		{
			Controls.Add(new LVSWRMeterMWModuleForm(mParentWindow));
			InitializeAcq();
			return 0;
		}
		
		protected override void InitializeAcq()
		{	
			int scale = (int)Settings[1].Value;
			moduleMW = (IMWDaiController) mAcqFactory.GetInstanceOf(typeof(IMWDaiController));
			// The VCO source is set before the amplifier state is read for the scale.
			moduleMW.SetVCOSource(false);
			switch (scale)
			{
				case 1:
					maxScale = moduleMW.GetAmpli60dB() ? 0.003f : 3.0f;
					break;
				case 2:
					maxScale = moduleMW.GetAmpli60dB() ? 0.0003f : 0.3f;
					break;
				case 4:
					maxScale = moduleMW.GetAmpli60dB() ? 3e-5f : 0.03f;
					break;
			}
		}
		
		protected IAcqDataProvider InitializeData()
		{
			IBasicAcqDataProvider data = (IBasicAcqDataProvider)((LVSWRMeter)LVApp.GetApp(typeof(LVSWRMeter))).AcqFactory.CreateInstance(typeof(IBasicAcqDataProvider),null);
			// Registers SWRMeterData with a count of 1, which is why UpdateData casts aData[0] to
			// that type.
			data.InitDataReception(typeof(SWRMeterData), 1);
			return data;
		}
		
		protected override void UpdateData(LVAcqData[] aData)
		{
			float coef;
			LVSWRMeterSettings.Mode units;
			
			units = (LVSWRMeterSettings.Mode)Settings[0].Value;

			currentData = (SWRMeterData) aData[0];	
			swrFilter = currentData.SWRFilterOut(maxScale);

			// Any exception in the computation or display update is discarded, so the callback
			// returns normally.
			try{
				// The weight of 0.3 responds quickly. For example, starting from 0 with a steady
				// input of 0.1, the average becomes 0.03 and then 0.051.
				levelAverage = swrFilter * 0.3f + levelAverage * 0.7f;
				if (levelAverage > 0)
					{
					// Level as a percentage of full scale, capped at 100. For example, levelAverage 0.15
					// with maxScale 0.3 gives 50.
					coef = levelAverage / maxScale * 100.0f;
					if (coef > 100.0f)
						coef = 100.0f;
					}
				else
					coef = 0.0f;
				// The weight of 0.1 gives a slower average for the SWR reading than for the level
				// bar.
				swrValue = swrFilter * 0.1f + swrValue * 0.9f;
				if (swrValue == 0.0f || refLevel == 0.0f)
					swrDisplayValue = 0.0f;
				else
				{
					// Lin gives sqrt(ref/swr); for example, ref 0.4 and swr 0.1 give 2. Otherwise
					// the reading is 10·log10(swr/ref), written as a ratio of natural logs, so the
					// same values give about -6.02.
					if (units == LVSWRMeterSettings.Mode.Lin)
						swrDisplayValue	= (float)Math.Sqrt(refLevel / swrValue);
					else
					{
						if (levelAverage > 0)
							swrDisplayValue = (float)(10*Math.Log(swrValue / refLevel)/Math.Log(10));
						else
							swrDisplayValue = 0.0f;
					}
				}
				((LVSWRMeterModuleForm) ModuleForm).UpdateDisplay(swrDisplayValue, coef);
			}
			catch(Exception)
			{
			}
			
		}
	}


    public class LVSWRMeterMWModuleForm : LVSWRMeterModuleForm
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public LVSWRMeterMWModuleForm(IntPtr hParent) : base(hParent)
        {
            //
            // Requis pour la prise en charge du Concepteur Windows Forms
            //
            InitializeComponent();
        }

        protected override void Initialize()
        {
        	base.Initialize();
        	// The product build number is counted as days after a fixed base date. That date's
        	// year is stored as ToYear and the product version as Version.
        	FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
			DateTime date = new DateTime(2000, 1, 1).AddDays(versionInfo.ProductBuildPart);

			LVSWRMeterAppSettings appSettings;
			appSettings = (LVSWRMeterAppSettings)((LVApp)LVSWRMeter.GetApp()).Settings;
			appSettings[LVSWRMeterAppSettings.Setting.Version].Value = versionInfo.ProductVersion;
			appSettings[LVSWRMeterAppSettings.Setting.ToYear].Value = date.Year;
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Forms
        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
		}
        #endregion
    }


    [Serializable()]
    public class SWRMeterData : LVAcqData
	{
		/// <summary>
		/// Eight bytes hold two 4-byte floats.
		/// </summary>
		private const int NB_BYTES = 8;
		unsafe public SWRMeterData() : base(LVAcqDataType.SWRFILTEROUT, NB_BYTES) {}

		public override object Clone()
		{
			return null;
		}

		unsafe public float SWRFilterOut(float maxScale) {
			float filterOut,innerLoop;
			float res;
			double outputValue,innerLoopD;
			float coef = 2.4f;
		
			// Bytes 0–3 become filterOut and bytes 4–7 become innerLoop, each copied in host
			// memory order.
			byte* ptr = (byte*)&filterOut;
			ptr[3] = mData[3];
			ptr[2] = mData[2];
			ptr[1] = mData[1];
			*ptr = mData[0];
			
			ptr = (byte*)&innerLoop;
			ptr[3] = mData[7];
			ptr[2] = mData[6];
			ptr[1] = mData[5];
			*ptr = mData[4];
			
			// Each channel is divided by 4096 and shifted by 0.5 before taking the magnitude. For
			// example, 3276.8 gives 0.3 and 3686.4 gives 0.4, so res is 0.5. With maxScale 0.3 and
			// coef 2.4, the result is 0.36.
			outputValue = (filterOut / 4096.0 - 0.5);
			innerLoopD = (innerLoop /4096.0 - 0.5);
			res = (float)Math.Sqrt(outputValue*outputValue + innerLoopD*innerLoopD);

			return (res*maxScale*coef);
		}
		
		/// <summary>
		/// Log mode returns -90 below 1e-5 and otherwise 10·log10(v²/50·1000); for example, v = 1
		/// gives about 13.01. Lin mode and any other mode return the value unchanged.
		/// </summary>
		private float ConvertValue(float swrMeterValue, LVSWRMeterSettings.Mode units)
		{
			float convertedValue = 0;
			switch (units)
			{
				case LVSWRMeterSettings.Mode.Lin:
					convertedValue = swrMeterValue;
					break;
				case LVSWRMeterSettings.Mode.Log:
					if (swrMeterValue < 0.00001)
						convertedValue = -90.0f;
					else
						convertedValue = (float) (10*Math.Log10(swrMeterValue*swrMeterValue/50.0*1000.0));
					break;
				default:
					convertedValue = swrMeterValue;
					break;
			}
			return convertedValue;
		}
	}
}
