/*
 * Defines a 16-byte acquisition record that carries an ammeter and a voltmeter reading as floats,
 * and a module that runs the instrument against an acquisition server reached over .NET remoting.
 * Main builds the module, whose constructor gets a remote factory proxy. Initialize then adds the
 * form and fetches the controller. StartThreads then starts a client thread that first calls
 * InitializeData to set up reception and then feeds each batch of records to UpdateData.
 * UpdateData either refreshes the display according to the refresh mode or advances the
 * zero-adjust sequence by one step, and the offsets it finds are kept in fields for later
 * readings.
 */
using RaltaLia.Instruments.LVAmVoltmeter;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.Localization;
using System;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.Remoting;
using System.Reflection;


namespace RaltaLia.CallaRex.LVAmVoltmeterMW
{
	/// <summary>
	/// Acquisition data holding the ammeter and voltmeter readings.
	/// </summary>
	[Serializable]
	public class AmVoltmeterData : LVAcqData
	{
		/// <summary>
		/// Size handed to the base class for the record buffer; only bytes 0 to 7 are read by the
		/// accessors below.
		/// </summary>
		private const int NB_BYTES = 16;

		public AmVoltmeterData()
			:base((LVAcqDataType)AmVoltmeter.DAT_AMVOLTMETER,AmVoltmeterData.NB_BYTES)
		{
			

		}
		

		/// <summary>
		/// Both instances are built by the same constructor, so the target buffer has the same
		/// 16-byte length and CopyTo fits.
		/// </summary>
		public override object Clone()
		{
			AmVoltmeterData DataCopy = new AmVoltmeterData();
			mData.CopyTo(DataCopy.mData, 0);

			return DataCopy;
		}


        /// <summary>
        /// Copies bytes 0 to 3 into a pinned array and reads them as a float in the machine's byte
        /// order, the same result as BitConverter.ToSingle(mData, 0).
        /// </summary>
        unsafe public float AmmeterValue()
        {
            float val;
            byte[] dataBytes = { mData[0], mData[1], mData[2], mData[3] };
            fixed (byte* b = dataBytes)
            {
                val = *((float*)b);
            }
            return val;
        }

        /// <summary>
        /// Same reinterpretation as AmmeterValue, applied to bytes 4 to 7.
        /// </summary>
        unsafe public float VoltmeterValue()
        {
            float val;
            byte[] dataBytes = { mData[4], mData[5], mData[6], mData[7] };
            fixed (byte* b = dataBytes)
            {
                val = *((float*)b);
            }
            return val;
        }
	}

	/// <summary>
	/// Ammeter/voltmeter module working with the acquisition server.
	/// </summary>
	public class LVAmVoltmeterMWModule : LVAmVoltmeterModule
	{
        private IAcqClient acqClient;
        /// <summary>
        /// Holds the latest record only; each UpdateData call overwrites it.
        /// </summary>
        private AmVoltmeterData currentData;
        private IMWDaiController moduleMW;
        /// <summary>
        /// Offsets subtracted from raw readings; they start at 0 and are set only by ZeroAdjust.
        /// </summary>
        private float voltmeterOffset;        
        private float ammeterOffset;

		[STAThread]
		private static void Main(string[] args)
		{
            //Startup the the application
            LVLanguage.InitializeResourceManager();

            //Set language based on the selected language in the registry from LVApp
            if ( LVApp.getLanguageFromFile( "CALLAREX" ) != null )
                LVLanguage.SetLanguage( LVApp.getLanguageFromFile( "CALLAREX" ) );

            
            LVAmVoltmeterMWModule module;
            LVAmVoltmeter voltmeter;     

			// args[1] is parsed as the parent window handle and also passed on, while args[0]
			// takes the place of the server URL; a non-numeric args[1] makes Convert.ToInt32
			// throw.
			if(args.Length >= 2)
			{
              
                module = new LVAmVoltmeterMWModule(new IntPtr(Convert.ToInt32(args[1])));
                module.Initialize();
                voltmeter = new LVAmVoltmeter(module, args[0], args[1]);   
			}
			else
			{
               
                // With fewer than two arguments there is no parent window, and the default local
                // server URL is used.
                module = new LVAmVoltmeterMWModule(new IntPtr(0));
                module.Initialize(); // used to be called in the constructor, but I moved it out of there so that I can get a client connection first
				voltmeter = new LVAmVoltmeter(module, "tcp://localhost:" + 9145.ToString() + "/CallaRexAcq.rem", "");  
			}            

            // Initialize must run before this so that moduleMW is set before the client thread can
            // reach UpdateData and ZeroAdjust.
            module.StartThreads();
            voltmeter.run();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public LVAmVoltmeterMWModule(IntPtr hParent)
			: base(hParent,new LVAmVoltmeterSettings())
		{
            // Activator.GetObject only builds a proxy; the server is first contacted when a method
            // is called on it.
            mAcqFactory = (IFactory)Activator.GetObject(typeof(IFactory), "tcp://localhost:" + 9145.ToString() + "/CallaRexAcq.rem");
		}

		~LVAmVoltmeterMWModule()
		{
			
		}

		/// <summary>
		/// StartThreads must have run first, since acqClient is only assigned there.
		/// </summary>
		public override void Dispose()
		{
            // stop the client thread
            ((LVAcqClient)acqClient).StopThread();
   
			base.Dispose ();
		}

		public override void OnSettingsChanged(object sender, EventArgs e)
		{

		}

		public override void StartInstrument(Type instrument)
		{
			
		}

        public void StartThreads()
        {
            // The client gets two callbacks: InitializeData to set up reception and UpdateData for
            // each batch; ResumeThread starts the delivery.
            acqClient = new LVAcqClient(new InitializeAcq(this.InitializeData), new UpdateData(this.UpdateData));
            ((LVAcqClient)acqClient).ResumeThread();
        }

        public override int Initialize()
        {
            Controls.Add(new LVAmVoltmeterMWModuleForm(this.mParentWindow));
            
            // 
            // Initialize LVDAM interface
            //
            InitializeAcq();

            return 0;
        }
        protected override void InitializeAcq()
        {
            // Uses the factory proxy created in the constructor, so this call is the first real
            // remote round trip.
            moduleMW = (IMWDaiController)mAcqFactory.GetInstanceOf(typeof(IMWDaiController));
        }

        protected IAcqDataProvider InitializeData()
        {
            // The provider comes from the running application's factory rather than this module's
            // mAcqFactory, and is set to receive AmVoltmeterData records.
            IBasicAcqDataProvider acquisitionProvider = (IBasicAcqDataProvider)((LVAmVoltmeter)LVApp.GetApp(typeof(LVAmVoltmeter))).AcqFactory.CreateInstance(typeof(IBasicAcqDataProvider), null);
            acquisitionProvider.InitDataReception(typeof(AmVoltmeterData), 1);

            return acquisitionProvider;
        }

        protected override void UpdateData(LVAcqData[] aData)
        {
            int zeroAdjustState = (int)this.Settings[(int)LVAmVoltmeterSettings.Setting.WTVzeroAdjustState].Value;
            // Only the first record of each batch is used.
            currentData = (AmVoltmeterData)aData[0];

            float voltmeterDisplayValue = currentData.VoltmeterValue() - voltmeterOffset;
            // Example: a raw reading of 0.923 with zero offset gives (0.923 - 0.385) / 0.538 =
            // 1.0.
            float voltDisplay = (voltmeterDisplayValue - 0.385f) / 0.538f;
            float ammeterDisplayValue = currentData.AmmeterValue() - ammeterOffset;
            // Example: a corrected ammeter reading of 0.4 displays as 1.0.
            float ampDisplay = ammeterDisplayValue * 2.5f;
            // While any zero-adjust step is pending, records drive the sequence and the display is
            // not refreshed.
            if (zeroAdjustState != (int)LVAmVoltmeterSettings.WTVzeroAdjustState.WTV_ZERO_NONE)
            {
                ZeroAdjust(voltmeterDisplayValue, ammeterDisplayValue);
            }
            else
            {
                // USER_DEFINED refreshes on every record, SINGLE_SHOT refreshes once and then
                // switches to STOP, and any other mode leaves the display as it is.
                if ((LVAmVoltmeterSettings.RefreshMode)((LVModule)LVAmVoltmeter.GetApp().Module).Settings[(int)LVAmVoltmeterSettings.Setting.ScreenRefreshState].Value ==
                    LVAmVoltmeterSettings.RefreshMode.USER_DEFINED)
                {
                    ((LVAmVoltmeterModuleForm)ModuleForm).UpdateDisplayA(ampDisplay);
                    ((LVAmVoltmeterModuleForm)ModuleForm).UpdateDisplayV(voltDisplay);
                }
                else if ((LVAmVoltmeterSettings.RefreshMode)((LVModule)LVAmVoltmeter.GetApp().Module).Settings[(int)LVAmVoltmeterSettings.Setting.ScreenRefreshState].Value ==
                    LVAmVoltmeterSettings.RefreshMode.SINGLE_SHOT)
                {
                    ((LVAmVoltmeterModuleForm)ModuleForm).UpdateDisplayA(ampDisplay);
                    ((LVAmVoltmeterModuleForm)ModuleForm).UpdateDisplayV(voltDisplay);
                    ((LVModule)LVAmVoltmeter.GetApp().Module).Settings[(int)LVAmVoltmeterSettings.Setting.ScreenRefreshState].Value = LVAmVoltmeterSettings.RefreshMode.STOP;
                }
            }
        }

        /// <summary>
        /// Each call performs one step of a four-step sequence, one step per incoming record: route
        /// ADC1 to AVDD, take that voltmeter reading as the offset, route ADC2 to AVDD, take that
        /// ammeter reading as the offset, then return to NONE. A state value outside these four
        /// cases changes nothing.
        /// </summary>
        private void ZeroAdjust(float voltmeterData, float ammeterData)
        {
            switch ((int)this.Settings[(int)LVAmVoltmeterSettings.Setting.WTVzeroAdjustState].Value)
            {               
                case (int)LVAmVoltmeterSettings.WTVzeroAdjustState.WTV_VOLTAGE_DIODE_STATE:
                    voltmeterOffset = 0.0f;
                    moduleMW.SetADC1Source((byte)TargetAddresses.ADC_AVDD);
                    moduleMW.SendADC1Command();
                    Settings[(int)LVAmVoltmeterSettings.Setting.WTVzeroAdjustState].Value = LVAmVoltmeterSettings.WTVzeroAdjustState.WTV_ZERO_COMMANDS;
                    Thread.Sleep(200); // sleep for 200ms to ensure the acquisition cycle had time to acquire some new data
                    break;

                case (int)LVAmVoltmeterSettings.WTVzeroAdjustState.WTV_ZERO_COMMANDS:
                    // The offset was cleared one step earlier, so the value passed in is the raw
                    // reading; for example, 0.05 here makes every later voltmeter value 0.05
                    // lower.
                    voltmeterOffset = voltmeterData;
                    moduleMW.SetADC1Source((byte)TargetAddresses.ADC_VARIABLE_PROBE);
                    moduleMW.SendADC1Command();
                    Settings[(int)LVAmVoltmeterSettings.Setting.WTVzeroAdjustState].Value = LVAmVoltmeterSettings.WTVzeroAdjustState.WTV_AMMETER_DIODE_STATE;
                    Thread.Sleep(200); // sleep for 200ms to ensure the acquisition cycle had time to acquire some new data
                    break;

                case (int)LVAmVoltmeterSettings.WTVzeroAdjustState.WTV_AMMETER_DIODE_STATE:
                    ammeterOffset = 0.0f;
                    moduleMW.SetADC2Source((byte)TargetAddresses.ADC_AVDD);
                    moduleMW.SendADC2Command();
                    Settings[(int)LVAmVoltmeterSettings.Setting.WTVzeroAdjustState].Value = LVAmVoltmeterSettings.WTVzeroAdjustState.WTV_ZEROING_DONE;
                    Thread.Sleep(200); // sleep for 200ms to ensure the acquisition cycle had time to acquire some new data
                    break;

                case (int)LVAmVoltmeterSettings.WTVzeroAdjustState.WTV_ZEROING_DONE:
                    // The ammeter offset was cleared one step earlier, so this is the raw reading
                    // taken while ADC2 was routed to AVDD.
                    ammeterOffset = ammeterData;
                    moduleMW.SetADC2Source((byte)TargetAddresses.ADC_VARIABLE_PROBE);
                    moduleMW.SendADC2Command();
                    Settings[(int)LVAmVoltmeterSettings.Setting.WTVzeroAdjustState].Value = LVAmVoltmeterSettings.WTVzeroAdjustState.WTV_ZERO_NONE;
                    ((LVAmVoltmeterModuleForm)ModuleForm).SetToolBarBtnState(true);
                    Thread.Sleep(200); // sleep for 200ms to ensure the acquisition cycle had time to acquire some new data
                    break;
            }


        }
    
        }

       
}
