/*
 * Runs a power meter on a microwave controller as a closed regulation loop. Main builds the
 * module, calls Initialize, which adds the form and configures the controller through
 * InitializeAcq, and then calls StartThreads. StartThreads creates an acquisition client that
 * calls InitializeData once and UpdateData for each sample. UpdateData passes the first sample to
 * ProcessPowerData. That method either advances the zero-adjust stage machine or nudges the
 * controller's AC factor (gain 4) or a 24-bit DAC fraction (gains 1 and 2) toward the stored
 * offset, then converts the result to a displayed value. OnSettingsChanged, InitializeAcq and
 * ProcessPowerData share the gain-dependent loop gain, offset and stability limits through fields.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.Diagnostics;
using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;

using RaltaLia.Instruments.LVPowerMeter;

namespace RaltaLia.CallaRex.LVPowerMeterMW
{
	/////////////////////////////////////////////////////////////////////////////
	// Module Class
	/////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class LVPowerMeterMWModule : LVPowerMeterModule
	{
		#region Original (cannot put in interface)
		// for PowerMeter
		private const int MAX_STABLE_VALUES = 5;
		private const float V_DAC4_MAX = 2.697f; // Should be equal to 2.7f minus resistance loss;
		/// <summary>
		/// Stability limits for the zero-adjust check, compared against the 0–100 percentage built
		/// from the DAC correction; gains 1 and 2 use the 0dB set and gain 4 uses the 40dB set.
		/// </summary>
		private const float ERROR_DIFF_0DB = 0.05f;
		private const float ERROR_DIFF_40DB = 0.8f;
		private const float MIN_STABILITY_0DB = 49.0f;
		private const float MIN_STABILITY_40DB = 47.0f;
		private const float MAX_STABILITY_0DB = 51.0f;
		private const float MAX_STABILITY_40DB = 53.0f;

		private IAcqClient					acqClient;
		private PowerMeterData				currentData;

		/// <summary>
		/// Step size for each regulation update: the error (sample minus currentOffset) is
		/// multiplied by it before being added to the DAC fraction or AC factor.
		/// </summary>
		private float loopGain;
		/// <summary>
		/// Regulation set point; it always holds the stored offset that matches the active gain.
		/// </summary>
		private float currentOffset;
		/// <summary>
		/// Mean of the previous batch of stability samples; it is reset to 0 when zero-adjust
		/// starts, so the first batch (mean near 50) can never pass the comparison.
		/// </summary>
		private float stabilityMeanValue;

		/// <summary>
		/// AC gain saved by zero-adjust stage 1 and restored in stage 3.
		/// </summary>
		private float tempACGain;

		/// <summary>
		/// Offsets captured by zero-adjust stage 2, one per gain; they stay 0 until zero-adjust has
		/// run for that gain.
		/// </summary>
		private float offset0dB;
		private float offset20dB;
		private float offset40dB;

		private float errorDiff;

		private float minStabilityRange;
		private float maxStabilityRange;

		/// <summary>
		/// Bit values OR-ed into the 16-bit command word that InitializeAcq sends.
		/// </summary>
		public enum CMD
		{
			MD = 0x01,
			MSB = 0x04,
			BD = 0x08,
			DISF = 0x10,
			DF = 0x20,
			CLR = 0x40,
			RES = 0x80,
			CRST = 0x200,
			CALPIN = 0x4000,
			ADPT = 0x8000
		};

		/// <summary>
		/// DAC output as a fraction clamped to 0..1 and scaled to a 24-bit word before sending;
		/// refFractionDAC4 is its value when zero-adjust completes and is the zero point for gains
		/// 1 and 2.
		/// </summary>
		private double				fractionDAC4;
		private double				refFractionDAC4;

		/// <summary>
		/// Single 3-byte buffer reused by every SendToDAC call in this class.
		/// </summary>
		byte[]						dacByte = new byte[3];

		/// <summary>
		/// Collects up to MAX_STABLE_VALUES zero-adjust percentages before their mean is tested.
		/// </summary>
		private System.Collections.ArrayList		stabilityValues = new System.Collections.ArrayList();

		/// <summary>
		/// Cleared while zero-adjust runs, so the regulation block is skipped.
		/// </summary>
		private bool				readData;
		/// <summary>
		/// RF power state saved in stage 1 and restored in stage 7.
		/// </summary>
		private bool				tempRFPower;
		int							cmdRegister;

		private LVPowerMeter		powerMeter;
		private IMWDaiController	moduleMW;
		/// <summary>
		/// Value 1 makes the form add its AC/DC test buttons; it is set from the -lvqcmode
		/// argument.
		/// </summary>
		private int					programMode;

#endregion

		#region Main
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
        private static void Main(String[] args)
        {
			LVLanguage.InitializeResourceManager ();

			if (LVApp.getLanguageFromFile ("CALLAREX") != null) 
			{
				LVLanguage.SetLanguage (LVApp.getLanguageFromFile ("CALLAREX"));
			}

			LVPowerMeterMWModule module;
			LVPowerMeter app;

			// With two or more arguments, args[1] is parsed as an Int32 parent window handle (a
			// non-numeric value throws), and args[0] and args[1] are both passed to LVPowerMeter.
			if (args.Length >= 2)
			{
				module = new LVPowerMeterMWModule (new IntPtr (Convert.ToInt32 (args [1])));
				module.Initialize ();

				app = new LVPowerMeter (module, args [0], args [1]);

				// The flag is set after Initialize; it must already be 1 when the form's
				// Initialize runs, or the AC/DC buttons are not added.
				if (args.Length == 3)
				{
					if (args [2].ToLower () == "-lvqcmode") 
					{
						module.ProgramMode = 1;
					}
				}
			}
			else
			{
				// Without arguments the module has no parent window and connects to the
				// acquisition service on the local machine at port 9145.
				module = new LVPowerMeterMWModule (new IntPtr (0));
				module.Initialize ();

				app = new LVPowerMeter (module, "tcp://localhost:" + 9145 + "/CallaRexAcq.rem", "");
			}


			// StartThreads comes after Initialize because the client's UpdateData callback uses
			// moduleMW, which InitializeAcq sets.
			module.StartThreads ();
			app.run ();
		}

	#endregion

		#region Constructors/Destructor

		/// <summary>
		/// Constructor for module
		/// </summary>
		public LVPowerMeterMWModule (IntPtr hParent)
			:base(hParent, new LVPowerMeterSettings())
		{
			// Remoting proxy to the acquisition factory; InitializeAcq obtains the controller
			// through it.
			mAcqFactory = (IFactory)Activator.GetObject(typeof (IFactory), "tcp://localhost:" + 9145 + "/CallaRexAcq.rem");

			// Gain and RF power changes are routed to OnSettingsChanged.
			Settings [(int)LVPowerMeterSettings.Setting.Gain].SettingChanged += new EventHandler (this.OnSettingsChanged);
			Settings [(int)LVPowerMeterSettings.Setting.RFPower].SettingChanged += new EventHandler (this.OnSettingsChanged);

			this.ProgramMode = 0;
		}

		~LVPowerMeterMWModule()
		{
		}

		public int ProgramMode
		{
			get { return programMode; }
			set { programMode = value; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Dispose the module
		/// </summary>
		public override void Dispose()
		{
			((LVAcqClient)acqClient).StopThread ();
			
			base.Dispose();
		}

		/// <summary>
		/// Gains 1 and 4 use loop gain 0.01 and gain 2 uses 0.001; gains 1 and 2 share the 0dB
		/// error and stability limits. Any other gain leaves the state unchanged. Unlike
		/// InitializeAcq, this handler sends nothing to the controller.
		/// </summary>
		public override void OnSettingsChanged(object sender, EventArgs e)
		{
			switch (((LVSetting)sender).Id)
			{
				case (int)LVPowerMeterSettings.Setting.Gain:
					int gain = (int)Settings [(int)LVPowerMeterSettings.Setting.Gain].Value;
					if (gain == 1)
					{
						loopGain = 0.01f;
						currentOffset = offset0dB;
						errorDiff = ERROR_DIFF_0DB;
						minStabilityRange = MIN_STABILITY_0DB;
						maxStabilityRange = MAX_STABILITY_0DB;
					}
					else if (gain == 2)
					{
						loopGain = 0.001f;
						currentOffset = offset20dB;
						errorDiff = ERROR_DIFF_0DB;
						minStabilityRange = MIN_STABILITY_0DB;
						maxStabilityRange = MAX_STABILITY_0DB;
					}
					else if (gain == 4)
					{
						loopGain = 0.01f;
						currentOffset = offset40dB;
						errorDiff = ERROR_DIFF_40DB;
						minStabilityRange = MIN_STABILITY_40DB;
						maxStabilityRange = MAX_STABILITY_40DB;
					}
					break;
				case (int)LVPowerMeterSettings.Setting.RFPower:
					LVPowerMeter.GetApp ().SendRFPower ((bool) Settings [(int)LVPowerMeterSettings.Setting.RFPower].Value);
					break;
			}
		}

		public override void StartInstrument(Type instrument)
		{
		}

		/// <summary>
		/// Creates the acquisition client with InitializeData and UpdateData as callbacks and
		/// starts it; Dispose relies on acqClient having been set here.
		/// </summary>
		public void StartThreads()
		{
			acqClient = new LVAcqClient(new InitializeAcq(this.InitializeData), new UpdateData(this.UpdateData));
			((LVAcqClient)acqClient).ResumeThread ();
		}

		public override void SetRFPower(Boolean rfPower)
		{
			// Comparing first avoids a write, and thus a possible SettingChanged event, when the
			// value is already the same.
			if ((bool) Settings [(int)LVPowerMeterSettings.Setting.RFPower].Value != rfPower)
			{
				Settings [(int)LVPowerMeterSettings.Setting.RFPower].Value = rfPower;	
			}
		}

		#endregion

		public override int Initialize ()
		{
			Controls.Add (new LVPowerMeterMWModuleForm(mParentWindow));
			
			InitializeAcq ();

			return 0;
		}

		/// <summary>
		/// Fetches the controller, applies the loop gain and AC gain for the current gain (AC gain
		/// 1.0 only for gain 4), then resets the power meter chip.
		/// </summary>
		protected override void InitializeAcq()
		{
			int gain = (int) Settings [(int)LVPowerMeterSettings.Setting.Gain].Value;
			moduleMW = (IMWDaiController) mAcqFactory.GetInstanceOf (typeof (IMWDaiController));

			moduleMW.SetVCOSource (true);	// To 3V Fix

			if (gain == 1)
			{
				loopGain = 0.01f;
				moduleMW.SetPowerMeterACGain (0.0f);
				currentOffset = offset0dB;
            }
			else if (gain == 2)
			{
				loopGain = 0.001f;
				moduleMW.SetPowerMeterACGain (0.0f);
				currentOffset = offset20dB;
            }
			else if (gain == 4)
			{
				loopGain = 0.01f;
				moduleMW.SetPowerMeterACGain (1.0f);
				currentOffset = offset40dB;
            }

			moduleMW.SendADC4Command ();
			moduleMW.SendACSource ();

			// Resetting the power meter chip
			cmdRegister = (int)(CMD.RES | CMD.DF | CMD.CRST);
			dacByte [0] = (byte) (cmdRegister / 256);
			dacByte [1] = (byte) (cmdRegister % 256);
			dacByte [2] = (byte) 0x00;
			moduleMW.SendToDAC (dacByte, 2, 4);

			// XOR clears the CRST bit set above, giving 0x0A0 (bytes 0x00, 0xA0), so the second
			// write repeats the command without CRST.
			cmdRegister ^= (int)(CMD.CRST);
			dacByte [0] = (byte) (cmdRegister / 256);
			dacByte [1] = (byte) (cmdRegister % 256);
			dacByte [2] = (byte) 0x00;
			moduleMW.SendToDAC (dacByte, 2, 4);
		}

		/// <summary>
		/// Called by the acquisition client: gets the running LVPowerMeter app and registers
		/// PowerMeterData for reception with a count of 1.
		/// </summary>
		protected IAcqDataProvider InitializeData()
		{
			LVBasicAcqDataProvider dataProvider;

			powerMeter = (LVPowerMeter) LVApp.GetApp (typeof (LVPowerMeter));

			dataProvider = (LVBasicAcqDataProvider)powerMeter.AcqFactory.CreateInstance (typeof (LVBasicAcqDataProvider), null);
			dataProvider.InitDataReception (typeof (PowerMeterData), 1);

			return dataProvider;
		}

#region private
		/// <summary>
		/// Client processing function
		/// </summary>
		/// <param name="data">Data buffer coming from Instrument</param>
		protected override void UpdateData(LVAcqData[] aData)
		{
		    float v = 0;

			LVPowerMeterSettings.Mode mode = (LVPowerMeterSettings.Mode)Settings [(int)LVPowerMeterSettings.Setting.Mode].Value;

			// Only the first element of aData is used, and it must be a PowerMeterData.
			currentData = (PowerMeterData)aData [0];
			v = ProcessPowerData (currentData.PowerMeterValue (), mode);

			((LVPowerMeterModuleForm)ModuleForm).UpdateDisplay(v);
		}

		/// <summary>
		/// Returns the display value. During zero-adjust it is a 0–100 percentage from the DAC
		/// correction; otherwise it is power in the chosen units. If an AC/DC test button is
		/// checked and zero-adjust is not running, it returns 0.
		/// </summary>
		private float ProcessPowerData (float data, LVPowerMeterSettings.Mode units)
		{
			float value = 0;

			float lNewGain;
			float lPercentage;

			float powerFactor = (float) Settings [(int)LVPowerMeterSettings.Setting.PowerFactor].Value;
			double tempFractionDAC4 = 0.0;
			long lDAC;

			int zeroAdjustStatus = (int) Settings [(int)LVPowerMeterSettings.Setting.ZeroAdjustMode].Value;
			int gain = (int) Settings [(int)LVPowerMeterSettings.Setting.Gain].Value;

			readData = true;

			// Zero-adjust is a state machine in Settings[(int)LVPowerMeterSettings.Setting.ZeroAdjustMode], advanced one stage per sample: 1, 2,
			// 3, 5, 6, then 7 once stable, then 0. Regulation is suspended while it runs.
			if (zeroAdjustStatus != 0)
			{
				readData = false;
				switch (zeroAdjustStatus)
				{
					// Stage 1 saves RF power and AC gain, grounds the input, switches to DC,
					// clears the stability state and blocks this callback for 500 ms.
					case 0x1:
						// Turn off RF Output
						tempRFPower = (bool) Settings [(int)LVPowerMeterSettings.Setting.RFPower].Value;
						Settings [(int)LVPowerMeterSettings.Setting.RFPower].Value = false;

						//Short-circut the input (GND)
						moduleMW.SetGNDin4 (false);
						moduleMW.SendCtrlReg ();

						// Switch to DC Mode
						tempACGain = moduleMW.GetPowerMeterACGain ();
						moduleMW.SetPowerMeterACGain (0.0f);
						moduleMW.SendACSource ();

						stabilityValues.Clear ();
						stabilityMeanValue = 0.0f;

						System.Threading.Thread.Sleep (500);

						Settings [(int)LVPowerMeterSettings.Setting.ZeroAdjustMode].Value = 2;
						break;
					// The sample read with the input grounded becomes the offset for the active
					// gain.
					case 0x2:
						// Offset Reading

						if (gain == 1)
						{
							offset0dB = data;
							currentOffset = offset0dB;
						}
						else if (gain == 2)
						{
							offset20dB = data;
							currentOffset = offset20dB;
						}
						else if (gain == 4)
						{
							offset40dB = data;
							currentOffset = offset40dB;
						}

						Settings [(int)LVPowerMeterSettings.Setting.ZeroAdjustMode].Value = 3;
						break;
					case 0x3:
						//Open the input loop (normal function)
						moduleMW.SetGNDin4 (true);       
						moduleMW.SendCtrlReg ();

						//Switch back to AC mode
						moduleMW.SetPowerMeterACGain (tempACGain);
						moduleMW.SendACSource ();

						System.Threading.Thread.Sleep (500);

						// After the 500 ms wait the next stage is 5; no case handles 4.
						Settings [(int)LVPowerMeterSettings.Setting.ZeroAdjustMode].Value = 5;
						break;
					// Resets the AC factor to 1 and, for gain 4, slows the loop to 0.001 for the
					// search.
					case 0x5: 
						moduleMW.SetPowerMeterACFact (1.0f);
						if (gain == 4)
						{
							loopGain = 0.001f;
						}
						moduleMW.SendACSource();

						Settings [(int)LVPowerMeterSettings.Setting.ZeroAdjustMode].Value = 6;
						break;
					// Stage 6 repeats on every sample, for every gain, stepping the DAC fraction
					// by loopGain times the error until the stability check below moves the stage
					// to 7. Example: a fraction of 0.5 gives 0.5*0xffffff = 8388607 = 0x7FFFFF,
					// sent as 0x7F, 0xFF, 0xFF.
					case 0x6:
						tempFractionDAC4 = (data - currentOffset);
						fractionDAC4 += loopGain * tempFractionDAC4;
						if (fractionDAC4 < 0.0)
						{
							fractionDAC4 = 0.0;
						}
						else if (fractionDAC4 > 1.0)
						{
							fractionDAC4 = 1.0;
						}

						lDAC = (long) (fractionDAC4 * 0xffffff);
						dacByte [0] = (byte) ((lDAC >> 16) & 0x00ff);
						dacByte [1] = (byte) ((lDAC >> 8) & 0x00ff);
						dacByte [2] = (byte) ((lDAC >> 0) & 0x00ff);
						moduleMW.SendToDAC (dacByte, 3, 0);
						break;
					// Saves the settled fraction as the reference for the gain 1/2 power formula,
					// restores loop gain for gain 4 and restores RF power, then ends zero-adjust.
					case 0x7:
						refFractionDAC4 = fractionDAC4;
						if (gain == 4)
						{
							loopGain = 0.01f;
						}

						((LVPowerMeterModuleForm) ModuleForm).MessagePopButtonClick ();

						((LVPowerMeterModuleForm) ModuleForm).TsBtnZeroAdjust = false;
						((LVPowerMeterModuleForm) ModuleForm).ZeroAdjusted = true;

						Settings [(int)LVPowerMeterSettings.Setting.RFPower].Value = tempRFPower;
						Settings [(int)LVPowerMeterSettings.Setting.ZeroAdjustMode].Value = 0;
						break;
				}

				// tempFractionDAC4 is non-zero only in stage 6, so the other stages report 50.
				// Example: an error of 0.002 gives 0.002*500+50 = 51, the upper edge of the 0dB
				// window.
				lPercentage = (float) (tempFractionDAC4 * 500.0 + 50.0);
				if (lPercentage < 0.0f)
				{
					lPercentage = 0.0f;
				}
				else if (lPercentage > 100.0f)
				{
					lPercentage = 100.0f;
				}

				value = lPercentage;

				// Runs in every stage. Five samples are collected, and the next call tests their
				// mean instead of adding its own sample, then the batch restarts. The stage moves
				// to 7 only when the mean lies strictly inside the window and is within errorDiff
				// of the previous batch's mean, so at least two consecutive settled batches are
				// needed.
				if (stabilityValues.Count < MAX_STABLE_VALUES)
				{
					stabilityValues.Add (lPercentage);
				}
				else
				{
					float meanValue = Utils.FindMeanValue ((float []) stabilityValues.ToArray (typeof (float)));

					stabilityValues.Clear ();
					if (meanValue > minStabilityRange && meanValue < maxStabilityRange 
						&& Math.Abs (stabilityMeanValue - meanValue) < errorDiff)
					{
						((LVPowerMeterModuleForm) ModuleForm).GainZeroAdust ();
						Settings [(int)LVPowerMeterSettings.Setting.ZeroAdjustMode].Value = 7;
					}
					else
					{
						stabilityMeanValue = meanValue;
					}
				}
			}

			// The test buttons exist only in program mode 1; while either is checked, regulation
			// leaves the controller as the form set it.
			bool testButtonChecked = ((LVPowerMeterMWModuleForm)ModuleForm).TsBtnACCheck || ((LVPowerMeterMWModuleForm)ModuleForm).TsBtnDCCheck;
			if (readData && !testButtonChecked)
			{
				tempFractionDAC4 = (data - currentOffset);

				// Gain 4 regulates the controller's AC factor, clamped to 0..1. Example: a factor
				// of 0.5 gives 0.0001 - 0.05²/100 = 0.000075, and a factor of 1 gives 0.
				if (gain == 4)
				{
					lNewGain = (float) (moduleMW.GetPowerMeterACFact () + loopGain * tempFractionDAC4);
					if (lNewGain < 0.0f)
					{
						lNewGain = 0.0f;
					}
					if (lNewGain > 1.0f)
					{
						lNewGain = 1.0f;
					}
					moduleMW.SetPowerMeterACFact (lNewGain);
					moduleMW.SendACSource ();
					lPercentage = (float) (0.0001f - Math.Pow(lNewGain * 0.1f, 2) / 100);
				} // If gain != 4 (40dB), use the manual DAC4
				else 
				{
					// Gains 1 and 2 regulate the DAC fraction; the result is zero when the
					// fraction equals refFractionDAC4 and grows as the fraction falls below it.
					fractionDAC4 += loopGain * tempFractionDAC4;
					if (fractionDAC4 < 0.0)
					{
						fractionDAC4 = 0.0;
					}
					else if (fractionDAC4 > 1.0)
					{
						fractionDAC4 = 1.0;
					}

					lPercentage = (float) (7.27380895614624 * (refFractionDAC4 * refFractionDAC4 - fractionDAC4 * fractionDAC4) / 400);
					lDAC = (long) (fractionDAC4 * 0xffffff);
					dacByte [0] = (byte) ((lDAC >> 16) & 0x00ff);
					dacByte [1] = (byte) ((lDAC >> 8) & 0x00ff);
					dacByte [2] = (byte) ((lDAC >> 0) & 0x00ff);
					moduleMW.SendToDAC (dacByte, 3, 0);
				}
				
				// Times 1000 over the power factor: 0.0001 with a factor of 0.5 gives 0.2.
				// Negative results become 0.
				value = (float) (lPercentage * 1000 / powerFactor);
				if (value < 0.0f)
				{
					value = 0.0f;
				}

				// Log mode converts to 10·log10 of the value, and anything below 0.00001 is shown
				// as -90. Example: 0.075 gives about -11.25.
				if (units == LVPowerMeterSettings.Mode.Log)
				{
					if (value < 0.00001)
					{
						value = -90.0f;
					}
					else
					{
						value = (float) (10.0 * Math.Log10 (value));
					}
				}
			}
			return value;
		}
#endregion
	}
}
