/*
 * Runs an oscilloscope module that adds a channel-1 option for a separate position setting and
 * per-port gains to the base LVScope instrument. Main sets the language, builds the module with a
 * parent handle taken from the arguments, sets point counts on the form, starts the acquisition
 * client and runs the app; Initialize must run before the ModuleForm casts in Main. The
 * acquisition client calls InitializeData for a data provider and UpdateData with each batch,
 * which pushes channel data to the form. The form keeps one gain per port and, on a gain or port
 * change, rebuilds the scale list and then the settings panel on the UI thread. The graphic
 * panel's auto-scale picks the smallest scale enum value that fits the displayed curve.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using RaltaLia.Windows.Forms;
using RaltaLia.Instruments.LVScope;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.CallaRex.LVScopeMW
{
	/// <summary>
	/// Class to manage the graphic display panel
	/// </summary>
	public class LVScopeMWGraphicPanel : LVScopeGraphicPanel
    {
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public LVScopeMWGraphicPanel()
		{
			// InitializeComponent sets up the help provider first; the label is hidden only once,
			// at construction.
			InitializeComponent();

			this.labelChEDesc.Hide();
		}
        #endregion

        #region Public methods
        /// <summary>
        /// Each channel's new scale is cast back to the enum type its setting already holds, so a
        /// 20 dB or 40 dB list keeps its type and any other type is stored as Scale0dB. Channel 2
        /// always uses the plain CHANNEL_B rule.
        /// </summary>
        public override void DoAutoScale()
        {
            // take local variable
            LVModule module = LVScope.GetApp().Module;

            // define scale according to the type of acquisition (module)
            int optimalScale;
            int mwChannel1Enabled = (int)module.Settings[LVScopeMWSettings.SETTING_ENABLE_MW_CH_1].Value;
            object currentScale = module.Settings[LVScopeMWSettings.SETTING_SCALE_CH_1].Value;
            // With the option enabled, channel 1 is scaled with its separate position setting and
            // the horizontal axis span instead of the vertical one.
            if (mwChannel1Enabled == (int)EnabledDisabledEnum.Enabled) optimalScale = SelectOptimalScale(LVScopeMWSettings.MW_CHANNEL_A, currentScale);
            else optimalScale = SelectOptimalScale(LVScopeMWSettings.CHANNEL_A, currentScale);
            if (currentScale.GetType() == typeof(LVScopeMWSettings.Scale20dB)) module.Settings[LVScopeMWSettings.SETTING_SCALE_CH_1].Value = (LVScopeMWSettings.Scale20dB)optimalScale;
            else if (currentScale.GetType() == typeof(LVScopeMWSettings.Scale40dB)) module.Settings[LVScopeMWSettings.SETTING_SCALE_CH_1].Value = (LVScopeMWSettings.Scale40dB)optimalScale;
            else module.Settings[LVScopeMWSettings.SETTING_SCALE_CH_1].Value = (LVScopeMWSettings.Scale0dB)optimalScale;
            currentScale = module.Settings[LVScopeMWSettings.SETTING_SCALE_CH_2].Value;
            optimalScale = SelectOptimalScale(LVScopeMWSettings.CHANNEL_B, currentScale);
            if (currentScale.GetType() == typeof(LVScopeMWSettings.Scale20dB)) module.Settings[LVScopeMWSettings.SETTING_SCALE_CH_2].Value = (LVScopeMWSettings.Scale20dB)optimalScale;
            else if (currentScale.GetType() == typeof(LVScopeMWSettings.Scale40dB)) module.Settings[LVScopeMWSettings.SETTING_SCALE_CH_2].Value = (LVScopeMWSettings.Scale40dB)optimalScale;
            else module.Settings[LVScopeMWSettings.SETTING_SCALE_CH_2].Value = (LVScopeMWSettings.Scale0dB)optimalScale;
        }

		// Customisation for MW number format
		protected override string CustomFormatFloat(double aDouble)
		{
			// If nul value
			if (aDouble == 0)
			{
				// Zero always gives two decimals, "0.00".
				return aDouble.ToString("0.00");
			}

			// Smaller than 0.100
			if (Math.Abs(aDouble) < 0.100f)
			{
				// Compared by size, so a negative reading gets as many decimals as a positive one.
				return aDouble.ToString("0.0000");
			}
			
			// Smaller than 1.000
			if ((Math.Abs(aDouble) > 0.100f) && (Math.Abs(aDouble) < 1.0f))
			{
				// Magnitudes just above 0.100f and below 1 get three decimals, e.g. -0.25 gives
				// "-0.250"; 1.0 and above fall through to two decimals, e.g. 3.14159 gives "3.14".
				return aDouble.ToString("0.000");
			}

			// Greater than 1.000 return normal format
			return aDouble.ToString("#0.00");
		}
        #endregion

        #region Private methods
        /// <summary>
        /// Returns an int value of the enum type of scale, which the caller casts back. The axis
        /// span is split by the channel position: span 10 and position 0.5 give yRange 5 above and
        /// yPosition 5 below. An unknown channel returns the first enum value.
        /// </summary>
        private int SelectOptimalScale(int channel, object scale)
        {
            // take local variable
            LVModule module = LVScope.GetApp().Module;
            // define values
            float peak = -32000.0F;
            float trough = 32000.0F;
            float yRange = 0;
            float yPosition = 0;
            LVGraphicPointCurve curve;
            float position;
            // get datapoint of the vertical axis
            Array values = Enum.GetValues(scale.GetType());

            if (channel == LVScopeMWSettings.CHANNEL_A)
            {
                // traceActive picks which stored trace of the channel is measured.
                curve = CurveCh(LVScopeMWSettings.CHANNEL_A)[traceActive];
                position = (float)module.Settings[LVScopeMWSettings.SETTING_POSITION_CH_1].Value;
                yRange = (graphicVAxis.Max - graphicVAxis.Min) * (1 - position);
                yPosition = (graphicVAxis.Max - graphicVAxis.Min) * position;
            }
            else if (channel == LVScopeMWSettings.CHANNEL_B)
            {
                curve = CurveCh(LVScopeMWSettings.CHANNEL_B)[traceActive];
                position = (float)module.Settings[LVScopeMWSettings.SETTING_POSITION_CH_2].Value;
                yRange = (graphicVAxis.Max - graphicVAxis.Min) * (1 - position);
                yPosition = (graphicVAxis.Max - graphicVAxis.Min) * position;
            }
            else if (channel == LVScopeMWSettings.MW_CHANNEL_A)
            {
                curve = CurveCh(LVScopeMWSettings.CHANNEL_A)[traceActive];
                position = (float)module.Settings[LVScopeMWSettings.SETTING_MW_POSITION_CH_1].Value;
                // This branch reads channel A's curve but sizes it against the horizontal axis
                // span.
                yRange = (graphicHAxis.Max - graphicHAxis.Min) * (1 - position);
                yPosition = (graphicHAxis.Max - graphicHAxis.Min) * position;
            }
            else return (int)values.GetValue(0);

            // Both start at the opposite extreme of plus or minus 32000 so the first sample
            // replaces them.
            for (int i = 0; i < curve.Data.Count; i++)
            {
                // Samples are read by index from 0 to Data.Count - 1. With an empty curve, peak
                // stays at -32000 and trough at 32000, so both tests below pass for any
                // non-negative enum value and the first one is returned.
                if (curve.GetYAtXPosition(i) > peak) peak = curve.GetYAtXPosition(i);
                if (curve.GetYAtXPosition(i) < trough) trough = curve.GetYAtXPosition(i);
            }

            // selet optimal scale
            for (int i = 0; i < values.Length; i++)
            {
                // Enum.GetValues returns values sorted by magnitude, so the first fit is the
                // smallest. Each value counts as thousandths: with peak 2, trough -1 and 5 units
                // each side, the value must exceed 400 for the peak and 200 for the trough. The
                // first value above 400 wins; if none fits, the last is returned.
                if (peak < (int)values.GetValue(i) / 1000.0F * yRange &&
                    -trough < (int)values.GetValue(i) / 1000.0F * yPosition) return (int)values.GetValue(i);
            }

            // return maximum scale
            return (int)values.GetValue(values.Length - 1);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// helpProvider
			//	
			this.mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\" + "OscilloscopeMW0.chm";
			
			this.HelpFileName = "OscilloscopeMW0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "Html/Display.htm");
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\" + "OscilloscopeMW0.chm";
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "LVScopeMWGraphicPanel";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ResumeLayout(false);

		}
		#endregion
	}


	/////////////////////////////////////////////////////////////////////////////////////////////
	// LVScopeMWModule Class
	//
	public class LVScopeMWModule : LVScopeModule
	{
        /// <summary>
        /// The same port builds the factory URL in the constructor and the default URL in Main.
        /// </summary>
        private const int ACQ_PORT_NUMBER = 9145;

        /// <summary>
        /// Created only by StartThreads and stopped in Dispose.
        /// </summary>
        private IAcqClient acqClient;
        /// <summary>
        /// Holds the most recent ScopeData received by UpdateData.
        /// </summary>
        private ScopeData curvePoints;

		#region Static Main function
		/// <summary>
		/// Main entry point
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			RaltaLia.Localization.LVLanguage.InitializeResourceManager();
			// The language is set only when the file returns a value for "CALLAREX"; otherwise the
			// resource manager keeps its default.
			if (LVApp.getLanguageFromFile("CALLAREX") != null)
			{
				RaltaLia.Localization.LVLanguage.SetLanguage(LVApp.getLanguageFromFile("CALLAREX"));
			}


			LVScopeMWModule moduleToRun;
			LVScope appToRun;

			// With two or more arguments, args[1] is parsed as an integer window handle and both
			// arguments go to LVScope. Otherwise the handle is zero and the local TCP URL is used.
			// A non-numeric args[1] makes Convert.ToInt32 throw.
			if (args.Length >= 2)
			{
				moduleToRun = new LVScopeMWModule(new IntPtr(Convert.ToInt32(args[1])));
				moduleToRun.Initialize();
				appToRun = new LVScope(moduleToRun, args[0], args[1]);
			}
			else
			{
				moduleToRun = new LVScopeMWModule(new IntPtr(0));
				moduleToRun.Initialize();
				appToRun = new LVScope(moduleToRun, "tcp://localhost:" + ACQ_PORT_NUMBER.ToString() + "/CallaRexAcq.rem", "");
			}

			// Set number of points to display
			((LVScopeModuleForm) moduleToRun.ModuleForm).SetNbrPointsToDisplayed(ScopeData.NBR_POINTS_TO_DISPLAYED);
			// Set number of acquired points
			((LVScopeModuleForm) moduleToRun.ModuleForm).SetNbrAcqPoints(ScopeData.NBR_ACQ_POINTS);
			// The acquisition thread starts only after the form exists and its point counts are
			// set; run is called last.
			moduleToRun.StartThreads();
			appToRun.run();
		}

		#endregion

		#region constructors
		/// <summary>
		/// Activator.GetObject only builds a remoting proxy; no server is contacted until the
		/// factory is first used.
		/// </summary>
		public LVScopeMWModule(IntPtr hParent) : base(hParent, new LVScopeMWSettings())
		{
			mAcqFactory = (IFactory) Activator.GetObject(
				typeof(IFactory),
				"tcp://localhost:" + ACQ_PORT_NUMBER.ToString() + "/CallaRexAcq.rem");
		}

		~LVScopeMWModule()
		{
		}

		#endregion

		#region public methods
		/// <summary>
		/// The acquisition thread is stopped before base disposal releases the rest; acqClient
		/// exists only after StartThreads.
		/// </summary>
		public override void Dispose()
		{
			((LVAcqClient)acqClient).StopThread();
			base.Dispose();
		}

        /// <summary>
        /// Port changes are handled by LVScopeMWModuleForm.OnSettingsChanged, not here.
        /// </summary>
        public override void OnSettingsChanged(object sender, EventArgs e)
		{
        }

        public override void StartInstrument(Type instrument)
        {
        }

		public void StartThreads() 
		{
            // The client gets InitializeData to build its provider and UpdateData as the receive
            // callback; ResumeThread starts it.
            acqClient = new LVAcqClient(
				new InitializeAcq(InitializeData),
				new UpdateData(UpdateData));
			((LVAcqClient)acqClient).ResumeThread();
		}
        #endregion

		#region Override methods from LVScope

		public override int Initialize()
		{			
			//Add the panel to the form
			this.Controls.Add(new LVScopeMWModuleForm(mParentWindow));
			// Always reports 0.
			return 0;
		}

		/// <summary>
		/// Called from the form's SetMWGain; it rebuilds the scale list on the app's current module
		/// settings.
		/// </summary>
		public override void SetMWGain(int port, int gain)
		{
			((LVScopeMWSettings) ((LVModule) RaltaLia.Instruments.LVScope.LVScope.GetApp().Module).Settings).ChangeScaleList(port, gain);
		}

		#endregion

		#region protected methods

		/// <summary>
		/// Function to initialize thread data acquisition
		/// </summary>
		protected override void InitializeAcq()
		{
		}

		/// <summary>
		/// Function to initialize thread data reception and data sending
		/// </summary>
		protected IAcqDataProvider InitializeData()
		{
			LVBasicAcqDataProvider dataProvider;

			// The provider is created through the app's AcqFactory, then configured to receive
			// ScopeData objects.
			dataProvider = (LVBasicAcqDataProvider) ((RaltaLia.Instruments.LVScope.LVScope) LVApp.GetApp(typeof(RaltaLia.Instruments.LVScope.LVScope))).AcqFactory.
				CreateInstance(typeof(LVBasicAcqDataProvider), null);
			dataProvider.InitDataReception(typeof(ScopeData), 1);
			
			return dataProvider;
		}
        /// <summary>
        /// Callback function executed when new data are sent back from the ScopeAcq object
        /// </summary>
        protected void UpdateData(LVAcqData[] aData)
		{
			// make a local copy
            LVScopeSettings aLVScopeSettings = (LVScopeSettings)LVScope.GetApp().Module.Settings;

			// Null or empty batches are ignored; only the first element of a batch is used.
			if (aData == null || aData.Length == 0)
			{
				return;
			}

			// ScopeData Class
			curvePoints = (ScopeData) aData[0];

			// Fill curve with the given lists
			try
			{
                // update information data
                ((LVScopeModuleForm)ModuleForm).UpdateData(curvePoints.Channel1, curvePoints.Channel2, curvePoints.ExtTrig);
                
                // acquisition status
                aLVScopeSettings[LVScopeSettings.SETTING_ACQ_STATUS].Value = EnabledDisabledEnum.Enabled;
            }
			catch
			{
				// Any failure in the form update or status write is only traced, so the
				// acquisition status is not set for that batch.
				Trace.Write("Erreur dans le refresh des données");
			}

		}

        #endregion
    }


	/////////////////////////////////////////////////////////////////////////////////////////////
	// LVScopeMWModuleForm Class
	//
	public class LVScopeMWModuleForm : LVScopeModuleForm
	{
        /// <summary>
        /// Gain of each port
        /// </summary>
        private int[] gain;

        /// <summary>
        /// Invoked with BeginInvoke so the settings panel is rebuilt asynchronously on the form's
        /// UI thread.
        /// </summary>
        private DelegateRecreateSettingsModulePanel delegateRecreateSettingsModulePanel;

        #region Constructors
        public LVScopeMWModuleForm(IntPtr hParent) : base(hParent)
        {
            // init gains
            gain = new int[4];

            // Required for Windows Form Designer support
            InitializeComponent();

            // Configuration
            gain[0] = 1;
            // The four entries hold the gain of ports 1 to 4, indexed by port - 1; each starts at
            // 1.
            gain[1] = 1;
            gain[2] = 1;
            gain[3] = 1;

            // init delegates
            delegateRecreateSettingsModulePanel = new DelegateRecreateSettingsModulePanel(RecreateSettingsModulePanel);
        }
        #endregion

        #region Public methods
        public override void InitGraphicPanel()
		{
			// create the graphic display panel
			scopeGraphicPanel = new LVScopeMWGraphicPanel();
		}

        /// <summary>
        /// Function to change settings with the gain of a module
        /// </summary>
        public override void SetMWGain(int port, int value)
        {
            // Only ports 1 to 4 are stored, e.g. port 2 with value 10 sets gain[1] to 10. Any port
            // is still forwarded to the module and the panel is still rebuilt.
            if (port > 0 && port <= 4) gain[port - 1] = value;
            scope.Module.SetMWGain(port, value);
            BeginInvoke(delegateRecreateSettingsModulePanel);
        }
        #endregion

        #region Private methods
        protected override void Initialize()
		{
            // local variable
            LVScopeSettings aLVScopeSettings = (LVScopeSettings)((LVModule)LVScope.GetApp().Module).Settings;

            // initialize the interface
            base.Initialize();

            // associate a listenner on ports
            aLVScopeSettings[LVScopeMWSettings.SETTING_PORT_ID].SettingChanged += this.OnSettingsChanged;
            // Both port settings share one handler, which tells them apart by the sender's Id.
            aLVScopeSettings[LVScopeMWSettings.SETTING_PORT_ID_CH_2].SettingChanged += this.OnSettingsChanged;

            // compile and put version of the program
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            // The build part of the version counts days from the start of 2000, and only the year
            // is kept, e.g. a build part of 366 gives 2001.
            DateTime buildDate = new DateTime(2000, 1, 1).AddDays(fvi.ProductBuildPart);
            LVScopeAppSettings settings = (LVScopeAppSettings)((LVApp)LVScope.GetApp()).Settings;
            settings[LVScopeAppSettings.SETTING_APP_VERSION].Value = fvi.ProductVersion;
            settings[LVScopeAppSettings.SETTING_APP_YEAR].Value = buildDate.Year;

            // Distribute help files
            this.ColorSettingsForm.HelpFileName = "OscilloscopeMW0.chm";
            // The color settings and scope settings panels get the same help file with their own
            // topic pages.
            this.ColorSettingsForm.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\" + "OscilloscopeMW0.chm";
            this.ColorSettingsForm.HelpKeyword = "html/View Menu.htm";
            this.ColorSettingsForm.HelpNavigator = HelpNavigator.Topic;
            this.ScopeSettingsPanel.HelpFileName = "OscilloscopeMW0.chm";
            this.ScopeSettingsPanel.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\" + "OscilloscopeMW0.chm";
            this.ScopeSettingsPanel.HelpKeyword = "html/Settings.htm";
            this.ScopeSettingsPanel.HelpNavigator = HelpNavigator.Topic;
        }

        private void OnSettingsChanged(object sender, EventArgs e)
        {
            // Both ports are read on each call, but only the one whose setting fired is used.
            LVScopeMWSettings aLVScopeMWSettings = (LVScopeMWSettings)((LVModule)LVScope.GetApp().Module).Settings;
            int portCh1 = (int)aLVScopeMWSettings[LVScopeMWSettings.SETTING_PORT_ID].Value;
            int portCh2 = (int)aLVScopeMWSettings[LVScopeMWSettings.SETTING_PORT_ID_CH_2].Value;

            // Get the index of the settings object and react accordingly
            switch (((LVSetting)sender).Id)
            {
                case LVScopeMWSettings.SETTING_PORT_ID:
                    // A port of 0 or less leaves the scale list unchanged. Otherwise its stored
                    // gain is applied, e.g. port 3 with gain[2] of 10 calls ChangeScaleList(3, 10)
                    // before the panel rebuild is queued.
                    if (portCh1 > 0)
                    {
                        aLVScopeMWSettings.ChangeScaleList(portCh1, gain[portCh1 - 1]);
                        this.BeginInvoke(delegateRecreateSettingsModulePanel);
                    }
                    break;
                case LVScopeMWSettings.SETTING_PORT_ID_CH_2:
                    if (portCh2 > 0)
                    {
                        aLVScopeMWSettings.ChangeScaleList(portCh2, gain[portCh2 - 1]);
                        this.BeginInvoke(delegateRecreateSettingsModulePanel);
                    }
                    break;
            }
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\" + "OscilloscopeMW0.chm";

			// 
			// layout
			// 
			this.HelpFileName = "OscilloscopeMW0.chm";
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\" + "OscilloscopeMW0.chm";
			this.Name = "LVScopeMWModuleForm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.ResumeLayout(false);

		}

		#endregion
	}

}
