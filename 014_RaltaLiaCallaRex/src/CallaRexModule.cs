using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.CallaRex.Acq;

namespace RaltaLia.CallaRex
{
	/// <summary>
	/// The CallaRex module: serves the acquisition factory on tcp://localhost:9145/CallaRexAcq.rem,
	/// connects the microwave DAI, builds the main form and starts the instrument programs.
	/// </summary>
	public class CallaRexModule : LVModule, IInitializable
	{
		/// <summary>
		/// State of the VCO frequency regulation. StartCalibration waits for a fresh reading,
		/// Calibrating moves the control voltage towards the target frequency, Idle leaves it.
		/// </summary>
		public enum FreqState
		{
			Idle,
			StartCalibration,
			Calibrating
		}

		/// <summary>Frequency read-back period in ms.</summary>
		private const int FREQ_POLL_INTERVAL = 250;
		/// <summary>The regulation stops once the reading is this close to the target (GHz).</summary>
		private const float FREQ_TOLERANCE = 0.001f;

		private CallaRexFunctionality functionality;
		private CallaRexModuleFrm mModuleForm;
		private IAcqClient acqClient;
		private Timer freqTimer;
		private volatile FreqState mFrequencyState = FreqState.Idle;
		private float mTargetVCOFreq = CallaRexModuleSettings.DEFAULT_FREQUENCY;
		private volatile float mCurrentVCOFreq;

		public CallaRexModule()
		{
			mSettings = new CallaRexModuleSettings();
			// The constructor registers the TCP channel 9145 and the well-known CallaRexAcq.rem.
			mAcqFactory = new LVMWDaiAcqFactory();
		}

		#region IInitializable Members

		/// <summary>
		/// Creates the one DAI controller and connects it, starts the acquisition, then builds the
		/// main form, whose constructor writes every module setting to the box.
		/// </summary>
		public int Initialize()
		{
			functionality = new CallaRexFunctionality((IFactory)mAcqFactory);
			bool connected = functionality.Initialize();
			functionality.Start();

			LVMWDaiController controller = (LVMWDaiController)((IFactory)mAcqFactory).GetInstanceOf(typeof(IMWDaiController));
			controller.ConnectionLostWith9508 += new ConnectEventHandler(OnConnectionLost);

			// The VCO frequency comes back as ASK_FREQ records read through a data provider.
			acqClient = new LVAcqClient(new InitializeAcq(InitializeData), new UpdateData(UpdateData));
			((LVAcqClient)acqClient).ResumeThread();

			mModuleForm = new CallaRexModuleFrm();
			mModuleForm.SetStatusBarText(connected ? ModuleConnectionMode.Connect : ModuleConnectionMode.StandAlone);
			mControls.Add(mModuleForm);

			freqTimer = new Timer();
			freqTimer.Interval = FREQ_POLL_INTERVAL;
			freqTimer.Tick += new EventHandler(OnFreqTimer);
			freqTimer.Start();
			return 0;
		}

		#endregion

		#region VCO frequency

		/// <summary>
		/// Last VCO frequency reported by the box, in GHz.
		/// </summary>
		public float CurrentVCOFreq
		{
			get { return mCurrentVCOFreq; }
		}

		public FreqState FrequencyState
		{
			get { return mFrequencyState; }
			set { mFrequencyState = value; }
		}

		/// <summary>
		/// The VCO moved (RF power or manual control voltage): the frequency is locked again in
		/// Automatic mode.
		/// </summary>
		public void VcoChanged()
		{
			mFrequencyState = FreqState.StartCalibration;
		}

		/// <summary>
		/// Tunes the VCO to the given frequency in GHz: the control voltage is regulated from the
		/// frequency the box reports until the reading matches.
		/// </summary>
		public void SetVCO(float frequency)
		{
			mTargetVCOFreq = frequency;
			mFrequencyState = FreqState.StartCalibration;
		}

		private IAcqDataProvider InitializeData()
		{
			LVBasicAcqDataProvider dataProvider = (LVBasicAcqDataProvider)((IFactory)mAcqFactory).CreateInstance(typeof(LVBasicAcqDataProvider), null);
			dataProvider.InitDataReception(typeof(CallaRexData), 1);
			return dataProvider;
		}

		private void UpdateData(LVAcqData[] aData)
		{
			mCurrentVCOFreq = ((CallaRexData)aData[0]).VCOFreq();
			if (mFrequencyState == FreqState.StartCalibration)
			{
				mFrequencyState = FreqState.Calibrating;
			}
		}

		/// <summary>
		/// Asks the box for the VCO frequency and, in Automatic mode with the RF on, moves the
		/// control voltage by the frequency error (the VCO spans the automatic range over the
		/// control voltage range).
		/// </summary>
		private void OnFreqTimer(object sender, EventArgs e)
		{
			LVMWDaiController controller = (LVMWDaiController)((IFactory)mAcqFactory).GetInstanceOf(typeof(IMWDaiController));
			// The frequency is read and tuned while the frequency meter is shown.
			if (controller == null || !controller.Connected || !mModuleForm.FrequencyForm.Visible)
			{
				return;
			}
			controller.AskFreq();

			CallaRexModuleSettings settings = (CallaRexModuleSettings)mSettings;
			if (mFrequencyState != FreqState.Calibrating ||
				(CallaRexModuleSettings.FreqControlEnum)settings[CallaRexModuleSettings.Setting.FrequencyControl].Value != CallaRexModuleSettings.FreqControlEnum.Automatic ||
				(OnOffEnum)settings[CallaRexModuleSettings.Setting.Power].Value != OnOffEnum.On)
			{
				return;
			}
			float error = mTargetVCOFreq - mCurrentVCOFreq;
			float voltage = (float)settings[CallaRexModuleSettings.Setting.ControlVoltage].Value;
			float newVoltage = voltage + error / 2 * CallaRexModuleSettings.DEFAULT_FREQUENCY
				/ (CallaRexModuleSettings.AUTO_FREQUENCY_MAX - CallaRexModuleSettings.AUTO_FREQUENCY_MIN);
			newVoltage = Math.Max(CallaRexModuleSettings.MANUAL_FREQUENCY_MIN, Math.Min(CallaRexModuleSettings.DEFAULT_FREQUENCY, newVoltage));
			// Locked, or at the end of the control range: nothing more to do.
			if (Math.Abs(error) < FREQ_TOLERANCE || newVoltage == voltage)
			{
				mFrequencyState = FreqState.Idle;
				return;
			}
			// Sends the new control voltage to the box; a fresh reading is awaited before the next step.
			settings[CallaRexModuleSettings.Setting.ControlVoltage].Value = newVoltage;
			mFrequencyState = FreqState.StartCalibration;
		}

		#endregion

		private void OnConnectionLost(object sender, ConnectEventArgs args)
		{
			mModuleForm.ShowConnectionLostMessage();
			mModuleForm.BeginInvoke(new MethodInvoker(delegate
			{
				mModuleForm.SetStatusBarText(ModuleConnectionMode.StandAlone);
			}));
		}

		public override void Dispose()
		{
			if (freqTimer != null)
			{
				freqTimer.Stop();
			}
			if (acqClient != null)
			{
				((LVAcqClient)acqClient).StopThread();
			}
			if (functionality != null)
			{
				functionality.Stop();
				functionality.Dispose();
			}
			base.Dispose();
		}

		/// <summary>
		/// Starts the instrument's program, "assembly name of the type" + "MW.exe" from the program
		/// folder, with the factory address, the main window handle and the QC mode flag.
		/// </summary>
		public override void StartInstrument(Type instrument)
		{
			// The type is null when the instrument's assembly is absent.
			if (instrument == null)
			{
				return;
			}
			CallaRex app = CallaRex.GetApp();
			string program = Path.Combine(Application.StartupPath, instrument.Assembly.GetName().Name + "MW.exe");
			string arguments = "tcp://localhost:9145/CallaRexAcq.rem " + app.MainForm.Handle.ToInt32().ToString()
				+ (app.programMode == ExecutingMode.LVQCMode ? " -lvqcmode" : "");
			Process.Start(program, arguments);
		}

		#region LVModule overrides

		protected override void InitializeAcq()
		{
		}

		protected override void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri)
		{
		}

		protected override void OnInstrumentClosing(LVInstrumentEventArgs e)
		{
		}

		protected override void OnInstrumentLoaded(LVInstrumentEventArgs e)
		{
		}

		#endregion
	}
}
