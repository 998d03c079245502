using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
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
		/// <summary>
		/// Port on localhost where each instrument program serves its factory, "(name)Factory.rem".
		/// </summary>
		private static readonly Hashtable mInstrumentPorts = new Hashtable
		{
			{ "LVPowerMeter", 9125 }, { "LVSWRMeter", 9135 }, { "LVSmithChart", 9155 },
			{ "LVAmVoltmeter", 9165 }, { "LVScope", 9175 }, { "LVDataTable", 9185 }
		};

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
			// The instrument programs read CallaRex's factory: they close with it.
			CallInstruments(delegate(object objRef)
			{
				if (objRef is IWindowsFormProxy)
					((IWindowsFormProxy)objRef).Close();
			});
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
			lock (mKnownInstruments)
			{
				if (mKnownInstruments[instrument.Name] == null)
				{
					mKnownInstruments.Add(new KnownInstrumentType(instrument));
				}
				// Its fixed port lets one copy run: a running instrument comes to the front.
				foreach (object objRef in mKnownInstruments[instrument.Name].RemoteObjects)
				{
					if (objRef is IWindowsFormProxy)
					{
						((IWindowsFormProxy)objRef).Show();
						return;
					}
				}
			}
			CallaRex app = CallaRex.GetApp();
			string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, instrument.Assembly.GetName().Name + "MW.exe");
			string arguments = "tcp://localhost:9145/CallaRexAcq.rem " + app.MainForm.Handle.ToInt32().ToString()
				+ (app.programMode == ExecutingMode.LVQCMode ? " -lvqcmode" : "");
			Process.Start(program, arguments);
			// CallaRex links itself to the program's factory while the program starts.
			if (mInstrumentPorts.Contains(instrument.Name))
			{
				new RemoteInstrumentObjectGrabber(InitRemotingRelationship).BeginInvoke(
					new Type[] { typeof(IInstrument), typeof(IWindowsFormProxy) }, instrument.Name,
					"tcp://localhost:" + mInstrumentPorts[instrument.Name] + "/" + instrument.Name + "Factory.rem", null, null);
			}
		}

		#region Instruments

		private delegate void RemoteCall(object objRef);

		/// <summary>
		/// Makes the call on each remote object of the linked instruments, outside the lock; an
		/// instrument that does not answer is only traced.
		/// </summary>
		private void CallInstruments(RemoteCall call)
		{
			ArrayList objects = new ArrayList();
			lock (mKnownInstruments)
			{
				foreach (KnownInstrumentType instrumentType in mKnownInstruments)
					objects.AddRange(instrumentType.RemoteObjects);
			}
			foreach (object objRef in objects)
			{
				try
				{
					call(objRef);
				}
				catch (Exception exc)
				{
					Trace.WriteLine("CallaRexModule : " + exc.Message);
				}
			}
		}

		/// <summary>
		/// Gives the gain of a box input (1 to 4) to the instruments.
		/// </summary>
		public void SetMWGain(int port, int gain)
		{
			CallInstruments(delegate(object objRef)
			{
				if (objRef is IDataInstrumentProxy)
					((IDataInstrumentProxy)objRef).SetMWGain(port, gain);
			});
		}

		/// <summary>
		/// Tells the instruments whether the box's RF output is on.
		/// </summary>
		public void SetRFPower(bool rfPower)
		{
			CallInstruments(delegate(object objRef)
			{
				if (objRef is IDataInstrumentProxy)
					((IDataInstrumentProxy)objRef).SetRFPower(rfPower);
			});
		}

		/// <summary>
		/// Offers the columns of every instrument (GetTableSetting) to the data table.
		/// </summary>
		public void OfferTableSettings()
		{
			CallInstruments(delegate(object dataTable)
			{
				if (dataTable is IDataTableProxy)
					CallInstruments(delegate(object objRef)
					{
						if (objRef is IDataInstrumentProxy)
						{
							string instrument = "";
							string instrumentName = "";
							ArrayList setting = new ArrayList();
							((IDataInstrumentProxy)objRef).GetTableSetting(ref instrument, ref instrumentName, ref setting);
							((IDataTableProxy)dataTable).AddTableSetting(instrument, instrumentName, setting);
						}
					});
			});
		}

		/// <summary>
		/// Writes the current readings of every instrument (GetTableData) into the data table's
		/// current row, then moves it to the next row.
		/// </summary>
		public void RecordTableData()
		{
			ArrayList data = new ArrayList();
			CallInstruments(delegate(object objRef)
			{
				if (objRef is IDataInstrumentProxy)
				{
					ArrayList instrumentData = new ArrayList();
					((IDataInstrumentProxy)objRef).GetTableData(ref instrumentData);
					data.AddRange(instrumentData);
				}
			});
			CallInstruments(delegate(object dataTable)
			{
				if (dataTable is IDataTableProxy)
				{
					((IDataTableProxy)dataTable).AddTableData(data);
					((IDataTableProxy)dataTable).DataAdded();
				}
			});
		}

		#endregion

		#region LVModule overrides

		protected override void InitializeAcq()
		{
		}

		/// <summary>
		/// Creates the instrument's objects on its factory, retrying while its program starts, and
		/// follows its events. The instrument gets CallaRex's gains and RF power, and its columns are
		/// offered to the data table.
		/// </summary>
		protected override void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri)
		{
			IFactory instrumentFactory = (IFactory)RemotingServices.Connect(typeof(IFactory), channelUri);

			// cnt counts the attempts for the current type; i moves on when an instance is created.
			int cnt = 0;
			int i = 0;
			while (i < types.Length)
			{
				cnt++;
				if (cnt == 30)
				{
					Trace.WriteLine(knownInstrumentName + " : no instance of " + types[i].FullName);
					break;
				}
				try
				{
					object objRef = instrumentFactory.CreateInstance(types[i], null);
					if (objRef != null)
					{
						if (objRef is IInstrument)
						{
							((IInstrument)objRef).Closing += new InstrumentClosingHandler(mInstrumentEventSink.OnInstrumentClosing);
							((IInstrument)objRef).Loaded += new InstrumentLoadedHandler(mInstrumentEventSink.OnInstrumentLoaded);
						}
						if (objRef is IRFPower)
						{
							((IRFPower)objRef).SettingRFPower += new InstrumentSettingRFPowerHandler(mInstrumentEventSink.OnInstrumentSettingRFPower);
						}
						if (objRef is IChangeUnits)
						{
							((IChangeUnits)objRef).ChangeUnitsEvent += new InstrumentModifyingHandler(mInstrumentEventSink.OnInstrumentChangeUnits);
						}
						if (objRef is IDataTable)
						{
							((IDataTable)objRef).AskingData += new InstrumentModifyingHandler(mInstrumentEventSink.OnDataTableAskingData);
						}
						if (objRef is IDataInstrumentProxy)
						{
							CallaRexModuleSettings settings = (CallaRexModuleSettings)mSettings;
							((IDataInstrumentProxy)objRef).SetMWGain(1, (int)settings[CallaRexModuleSettings.Setting.Gain1].Value);
							((IDataInstrumentProxy)objRef).SetMWGain(2, (int)settings[CallaRexModuleSettings.Setting.Gain2].Value);
							((IDataInstrumentProxy)objRef).SetMWGain(3, (int)settings[CallaRexModuleSettings.Setting.Gain3].Value);
							((IDataInstrumentProxy)objRef).SetMWGain(4, (int)settings[CallaRexModuleSettings.Setting.Gain4].Value);
							((IDataInstrumentProxy)objRef).SetRFPower((OnOffEnum)settings[CallaRexModuleSettings.Setting.Power].Value == OnOffEnum.On);
						}
						lock (mKnownInstruments)
							mKnownInstruments[knownInstrumentName].RemoteObjects.Add(objRef);
						i++;
						cnt = 0;
						continue;
					}
				}
				catch (Exception exc)
				{
					Trace.WriteLine(knownInstrumentName + " : attempt " + cnt + " for " + types[i].FullName + " : " + exc.Message);
				}
				// Short waits first, then 2 s (about 24 s in all); a program that does not serve its
				// factory yet refuses the connection at once.
				System.Threading.Thread.Sleep(cnt < 18 ? 20 : 2000);
			}
			mRemotingInitializationInProgress = false;
			OfferTableSettings();
		}

		/// <summary>
		/// The instrument closed: CallaRex forgets its objects and the data table its columns.
		/// </summary>
		protected override void OnInstrumentClosing(LVInstrumentEventArgs e)
		{
			string instrumentName = e.InstrumentType.Name;
			lock (mKnownInstruments)
				mKnownInstruments[instrumentName].RemoteObjects.Clear();
			CallInstruments(delegate(object dataTable)
			{
				if (dataTable is IDataTableProxy)
					((IDataTableProxy)dataTable).RemoveTableSettings(instrumentName);
			});
		}

		/// <summary>
		/// The instrument's window is up (it read CallaRex's language at its start): it is told once.
		/// </summary>
		protected override void OnInstrumentLoaded(LVInstrumentEventArgs e)
		{
			lock (mKnownInstruments)
			{
				foreach (object objRef in mKnownInstruments[e.InstrumentType.Name].RemoteObjects)
				{
					if (objRef is IInstrument)
						((IInstrument)objRef).Loaded -= new InstrumentLoadedHandler(mInstrumentEventSink.OnInstrumentLoaded);
				}
			}
		}

		/// <summary>
		/// The instrument's columns now carry other units: they are offered again.
		/// </summary>
		protected override void OnInstrumentChangeUnits(LVInstrumentEventArgs e)
		{
			OfferTableSettings();
		}

		/// <summary>
		/// The data table records a row: it gets the instruments' readings.
		/// </summary>
		protected override void OnDataTableAskingData(LVInstrumentEventArgs e)
		{
			RecordTableData();
		}

		/// <summary>
		/// An instrument switched the RF power: CallaRex's setting follows, on its window's thread,
		/// which switches the box and tells the other instruments.
		/// </summary>
		protected override void OnInstrumentSettingRFPower(LVInstrumentEventArgs e, bool rfPower)
		{
			mModuleForm.BeginInvoke(new MethodInvoker(delegate
			{
				mSettings[(int)CallaRexModuleSettings.Setting.Power].Value = rfPower ? OnOffEnum.On : OnOffEnum.Off;
			}));
		}

		#endregion
	}
}
