using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.CallaRex.Acq;
using RaltaLia.CallaRex.LVScopeMW;
using RaltaLia.Instruments.LVScope;
using RaltaLia.LVMWDaiComm;
using Xunit;
using static RaltaLia.Tests.MessageLoop;

namespace RaltaLia.Tests
{
	/// <summary>
	/// Oscilloscope (003, 023) against the acquisition server and the box stand-in.
	/// </summary>
	[Collection("DAI box")]
	public class ScopeTests
	{
		/// <summary>
		/// Remoting address of the acquisition server, handed to every LVScope that Start builds.
		/// </summary>
		private const string ACQ_URI = "tcp://localhost:9145/CallaRexAcq.rem";

		private static string Label(Control paramForm, string paramName)
		{
			// Searches the whole control tree and takes the first match, so a name missing from
			// the form throws rather than returning null.
			return paramForm.Controls.Find(paramName, true)[0].Text;
		}

		private static bool Sent(byte paramOpcode)
		{
			// True when any recorded frame holds paramOpcode at index 1; since a clear empties the
			// list, only frames sent after the last clear count.
			return AcqWrapped.CreateInstance().SentFrames.ToArray().Cast<byte[]>().Any(f => f[1] == paramOpcode);
		}

		// The one controller, as the main program makes it, so that the program finds it too.
		private static LVMWDaiController Controller()
		{
			LVMWDaiAcqFactory aAcq = new LVMWDaiAcqFactory();
			// Reuses the controller the factory already holds and creates one only when
			// GetInstanceOf returns null, so the test and the program share one instance.
			return (LVMWDaiController)(aAcq.GetInstanceOf(typeof(IMWDaiController)) ?? aAcq.CreateInstance(typeof(IMWDaiController), null));
		}

		// The program as its Main builds it.
		private static LVScopeMWModule Start(out LVScope paramApp)
		{
			LVScopeMWModule aModule = new LVScopeMWModule(IntPtr.Zero);
			aModule.Initialize();
			paramApp = new LVScope(aModule, ACQ_URI, "");
			((LVScopeModuleForm)aModule.ModuleForm).SetNbrPointsToDisplayed(256);
			((LVScopeModuleForm)aModule.ModuleForm).SetNbrAcqPoints(512);
			aModule.StartThreads();
			return aModule;
		}

		private static object Item(LVScopeMWModule paramModule, int paramId, int paramValue)
		{
			// Turns a plain int into the setting's own enum type, taken from its current value;
			// for example, 10000000 becomes the TimeBase member with that value, which the labels
			// then show as 10 ms/div.
			return Enum.ToObject(paramModule.Settings[paramId].Value.GetType(), paramValue);
		}

		// Samples 64 and 192 of 256 read 0.75 V and 2.25 V on input 1; 128 reads 1.5 V.
		[Fact]
		public void RunShowsTheBoxSamplesAndTheSettingsGoToTheBox()
		{
			string aBox = Path.GetTempFileName();
			Environment.SetEnvironmentVariable(AcqWrapped.BOX_VARIABLE, aBox);
			// scope1 feeds channel 1 and scope2 channel 2, as the label checks below show;
			// rewriting the file while running changes later captures.
			File.WriteAllText(aBox, "scope1 = 64 192\nscope2 = 128");
			LVMWDaiController aCtl = Controller();
			aCtl.Connect();
			aCtl.StartAcquisition();
			try
			{
				LVScope aApp;
				LVScopeMWModule aModule = Start(out aApp);
				LVScopeModuleForm aForm = (LVScopeModuleForm)aModule.ModuleForm;
				aForm.Show();
				aForm.ProcessCommand("Acquisition.Run");
				// Waits up to 10 s for a capture; the label text is the failure message, so a
				// timeout shows what was read.
				Assert.True(Wait(() => Label(aForm, "labelCh1Desc").EndsWith("max 2.25 V  min 0.750 V"), 10000), Label(aForm, "labelCh1Desc"));
				Assert.EndsWith("max 1.50 V  min 1.50 V", Label(aForm, "labelCh2Desc"));
				// Running: the next captures follow the box.
				File.WriteAllText(aBox, "scope1 = 128\nscope2 = 64 192");
				Assert.True(Wait(() => Label(aForm, "labelCh2Desc").EndsWith("max 2.25 V  min 0.750 V"), 10000), Label(aForm, "labelCh2Desc"));

				// Time base, channel input, trigger level, slope and source each send their frame.
				AcqWrapped.CreateInstance().SentFrames.Clear();
				aModule.Settings[(int)LVScopeSettings.Setting.TimeBase].Value = Item(aModule, (int)LVScopeSettings.Setting.TimeBase, 10000000);
				// The frame list was cleared just before, so only a frame sent after the time base
				// change satisfies this wait.
				Assert.True(Wait(() => Sent(0x08), 5000));
				Assert.Equal("CH1 1 V/div", Label(aForm, "labelCh1Desc").Substring(0, 11));
				Assert.StartsWith("10 ms/div", Label(aForm, "labelTimeDesc"));
				aModule.Settings[LVScopeSettings.SETTING_PORT_ID].Value = Item(aModule, LVScopeSettings.SETTING_PORT_ID, 1);
				Assert.True(Wait(() => Sent(0x0C), 5000));
				AcqWrapped.CreateInstance().SentFrames.Clear();
				aModule.Settings[(int)LVScopeSettings.Setting.Trigger_Level].Value = 1.5f;
				Assert.True(Wait(() => Sent(0x0A), 5000));
				AcqWrapped.CreateInstance().SentFrames.Clear();
				aModule.Settings[(int)LVScopeSettings.Setting.Trigger_Source].Value = Item(aModule, (int)LVScopeSettings.Setting.Trigger_Source, 1);
				// A change of trigger source is expected to send two frames, both looked for after
				// a single clear.
				Assert.True(Wait(() => Sent(0x0A) && Sent(0x0C), 5000));

				// Gain 2 on input 1 from the main program, through the 9175 factory: 20 dB list.
				IFactory aFactory = (IFactory)Activator.GetObject(typeof(IFactory), "tcp://localhost:9175/LVScopeFactory.rem");
				((IDataInstrumentProxy)aFactory.CreateInstance(typeof(IWindowsFormProxy), null)).SetMWGain(1, 2);
				// Channel 1 is on input 1 after the port change above, so gain 2 there moves it to
				// the 20 dB list and its label to 100 mV/div.
				Assert.True(Wait(() => Label(aForm, "labelCh1Desc").StartsWith("CH1 100 mV/div"), 5000), Label(aForm, "labelCh1Desc"));

				// File > Close tells the host.
				bool aClosing = false;
				// Subscribed before File.Close, so a Closing event raised during the command is
				// not missed.
				aApp.Closing += delegate { aClosing = true; };
				aForm.ProcessCommand("File.Close");
				Assert.True(Wait(() => aClosing, 5000));
			}
			finally
			{
				// Runs even when an assertion fails, leaving no connected controller and no box
				// file behind.
				aCtl.Disconnect();
				AcqTests.ForgetController();
				File.Delete(aBox);
			}
		}

		// The receiver writes 1024 floats (channel 1, then channel 2) into a record of the size
		// the program declares; the program reads 512 samples of each.
		[Fact]
		public void ScopeRecordDecodesIntoTwoChannels()
		{
			// ScopeData is not public, so it is looked up by name and built through its nonpublic
			// constructor.
			Type aType = typeof(LVScopeMWModule).Assembly.GetType("RaltaLia.CallaRex.LVScopeMW.ScopeData");
			LVAcqData aData = (LVAcqData)Activator.CreateInstance(aType, true);
			Assert.Equal(LVAcqDataType.SCOPE, aData.DataType);
			byte[] aWritten = new byte[1024 * 4];
			for (int i = 0; i < 1024; i++)
				BitConverter.GetBytes(i < 512 ? i / 100f : -i / 100f).CopyTo(aWritten, i * 4);
			// Sized by the record's declared Size; Read(0) then hands the written bytes to the
			// nonpublic SetData.
			LVAcqDataBuffer aBuffer = new LVAcqDataBuffer((int)aData.DataType, aData.Size);
			aBuffer.Write(aWritten, 0, aWritten.Length);
			typeof(LVAcqData).GetMethod("SetData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(aData, new object[] { aBuffer.Read(0) });

			float[] aCh1 = (float[])aType.GetProperty("Channel1").GetValue(aData);
			float[] aCh2 = (float[])aType.GetProperty("Channel2").GetValue(aData);
			Assert.Equal(new float[] { 512, 512 }, new float[] { aCh1.Length, aCh2.Length });
			Assert.Equal(new float[] { 0f, 5.11f, -5.12f, -10.23f }, new float[] { aCh1[0], aCh1[511], aCh2[0], aCh2[511] });
			// Nothing written fills ExtTrig, so every value is expected to stay zero.
			Assert.All((float[])aType.GetProperty("ExtTrig").GetValue(aData), v => Assert.Equal(0f, v));
		}

		// Gain 1, 2, 4 on the channel's input: the 0, 20, 40 dB lists, at 1 V, 100 mV, 10 mV.
		[Theory]
		[InlineData(1, "Scale0dB", 1000)]
		[InlineData(2, "Scale20dB", 100)]
		[InlineData(4, "Scale40dB", 10)]
		public void ScaleListFollowsTheGainOfTheChannelsInput(int paramGain, string paramList, int paramScale)
		{
			// The result is discarded; the call only makes sure the shared controller exists
			// before the program is built.
			Controller();
			LVScope aApp;
			LVScopeMWModule aModule = Start(out aApp);
			try
			{
				// Channel 1 goes on input 3 and channel 2 on input 1, so the gain changes on input
				// 3 reach channel 1 only.
				aModule.Settings[LVScopeSettings.SETTING_PORT_ID].Value = Item(aModule, LVScopeSettings.SETTING_PORT_ID, 3);
				aModule.Settings[LVScopeSettings.SETTING_PORT_ID_CH_2].Value = Item(aModule, LVScopeSettings.SETTING_PORT_ID_CH_2, 1);
				// Setting gain 2 first makes the gain 1 case check a return from the 20 dB list to
				// the 0 dB list.
				aModule.SetMWGain(3, 2);
				aModule.SetMWGain(3, paramGain);
				object aScale = aModule.Settings[LVScopeSettings.SETTING_SCALE_CH_1].Value;
				Assert.Equal(paramList, aScale.GetType().Name);
				// The scale's int value is millivolts per division: 1000, 100 or 10.
				Assert.Equal(paramScale, (int)aScale);
				// Channel 2 is on another input: its list stays.
				Assert.Equal("Scale0dB", aModule.Settings[LVScopeSettings.SETTING_SCALE_CH_2].Value.GetType().Name);
			}
			finally
			{
				aApp.Dispose();
				AcqTests.ForgetController();
			}
		}

		// The screen is 8 divisions, the trace's zero in the middle: 4 above and 4 below. Auto
		// scale takes the smallest of 200 mV, 500 mV, 1 V that holds both the peak and the trough.
		[Theory]
		[InlineData(0.7f, 0f, 200)]
		[InlineData(1.9f, 0f, 500)]
		[InlineData(0.5f, -1f, 500)]
		[InlineData(5f, 0f, 1000)]
		public void AutoScalePicksTheSmallestScaleThatHoldsTheTrace(float paramPeak, float paramTrough, int paramScale)
		{
			Controller();
			LVScope aApp;
			LVScopeMWModule aModule = Start(out aApp);
			try
			{
				LVScopeModuleForm aForm = (LVScopeModuleForm)aModule.ModuleForm;
				// Channel 1 gets the peak and the trough over 256 points; channel 2 gets a single
				// 0.1 V sample, which fits 4 × 200 mV = 0.8 V.
				aForm.GraphicPanel.SetCurves(new float[] { paramPeak, paramTrough }, new float[] { 0.1f }, 256);
				aForm.GraphicPanel.DoAutoScale();
				// With 4 divisions each side, 0.7 V fits 200 mV (0.8 V); 1.9 V, or a -1 V trough,
				// needs 500 mV (2 V); 5 V fits none of the three and gets 1000, the largest.
				Assert.Equal(paramScale, (int)aModule.Settings[LVScopeSettings.SETTING_SCALE_CH_1].Value);
				Assert.Equal(200, (int)aModule.Settings[LVScopeSettings.SETTING_SCALE_CH_2].Value);
			}
			finally
			{
				aApp.Dispose();
				AcqTests.ForgetController();
			}
		}

		/// <summary>
		/// The cases keep three significant digits and the sign: 0.05 gives 0.0500, 2.5 gives 2.50,
		/// and zero gives 0.00.
		/// </summary>
		[Theory]
		[InlineData(0, "0.00")]
		[InlineData(0.05, "0.0500")]
		[InlineData(0.5, "0.500")]
		[InlineData(2.5, "2.50")]
		[InlineData(-0.5, "-0.500")]
		[InlineData(-2.5, "-2.50")]
		public void ReadoutsShowMoreDecimalsForSmallerValues(double paramValue, string paramText)
		{
			LVScopeMWGraphicPanel aPanel = new LVScopeMWGraphicPanel();
			// CustomFormatFloat is a nonpublic instance method, so it is called through reflection
			// with the double boxed in the argument array.
			MethodInfo aFormat = typeof(LVScopeMWGraphicPanel).GetMethod("CustomFormatFloat", BindingFlags.NonPublic | BindingFlags.Instance);
			Assert.Equal(paramText, aFormat.Invoke(aPanel, new object[] { paramValue }));
			aPanel.Dispose();
		}
	}
}
