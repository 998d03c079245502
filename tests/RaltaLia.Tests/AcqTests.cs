/*
 * Exercises LVMWDaiController against AcqWrapped, whose presence and readings come from a
 * temporary file named by LVMWDAI_BOX. Each test writes readings to that file, connects and queues
 * commands, then checks either the records decoded into an LVAcqDataBuffer or the raw frames
 * AcqWrapped kept in SentFrames. AcqWrapped is one instance for the whole process, so tests clear
 * SentFrames before sending and then poll for up to 200 × 10 ms until the expected number of
 * frames is there. xUnit runs the tests of one collection one after another, which keeps them from
 * sharing the variable or the file at the same time.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.CallaRex.Acq;
using RaltaLia.LVMWDaiComm;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>A power meter record as the instrument programs declare it.</summary>
	[Serializable]
	public class TestPowerData : LVAcqData
	{
		public TestPowerData() : base(LVAcqDataType.PowerMeter, 8) { }
		public override object Clone() { return null; }
		/// <summary>
		/// The record's first four bytes, read as a float.
		/// </summary>
		public float Value { get { return BitConverter.ToSingle(mData, 0); } }
	}

	/// <summary>Acquisition server, receiver thread and commands, against the box stand-in.</summary>
	[Collection("DAI box")]
	public class AcqTests : IDisposable
	{
		/// <summary>
		/// GetTempFileName creates an empty file, so the box answers from the start, with every
		/// reading zero.
		/// </summary>
		private readonly string mBox = Path.GetTempFileName();

		public AcqTests()
		{
			// The variable is process-wide; each test points it at its own file.
			Environment.SetEnvironmentVariable(AcqWrapped.BOX_VARIABLE, mBox);
		}

		public void Dispose()
		{
			File.Delete(mBox);
		}

		// The factory hands out one controller per process; forget it so each test makes its own.
		internal static void ForgetController()
		{
			((Hashtable)typeof(LVMWDaiAcqFactory).GetField("remoteObjects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		}

		private LVMWDaiController Start(string readings)
		{
			// Readings are written before Connect so that the very first request already sees
			// them.
			File.WriteAllText(mBox, readings);
			LVMWDaiController ctl = new LVMWDaiController();
			ctl.Connect();
			Assert.True(ctl.Connected);
			ctl.StartAcquisition();
			return ctl;
		}

		[Fact]
		public void InstrumentGetsItsRecordsThroughTheServedFactory()
		{
			File.WriteAllText(mBox, "adc4 = 2048");
			LVMWDaiAcqFactory server = new LVMWDaiAcqFactory();
			// Called after the server is built and before CreateInstance, so the request below
			// gets a fresh controller.
			ForgetController();
			LVMWDaiController ctl = (LVMWDaiController)server.CreateInstance(typeof(IMWDaiController), null);
			ctl.Connect();
			ctl.StartAcquisition();
			try
			{
				IFactory factory = (IFactory)Activator.GetObject(typeof(IFactory), "tcp://localhost:9145/CallaRexAcq.rem");
				LVAcqData[] received = null;
				ManualResetEvent got = new ManualResetEvent(false);
				// The first delegate sets up reception of one TestPowerData record and asks for a
				// power meter reading. The second keeps what arrives and releases the wait.
				LVAcqClient client = new LVAcqClient(delegate
				{
					LVBasicAcqDataProvider provider = (LVBasicAcqDataProvider)factory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
					provider.InitDataReception(typeof(TestPowerData), 1);
					((IMWDaiController)factory.GetInstanceOf(typeof(IMWDaiController))).AskPowerMeterData();
					return provider;
				}, delegate(LVAcqData[] data) { received = data; got.Set(); });
				client.ResumeThread();
				Assert.True(got.WaitOne(5000));
				client.StopThread();
				// adc4 = 2048 with no power4 gives count 2048, so 3 V × 2048 / 4096 × 0.966 ≈
				// 1.449, compared to 4 decimals.
				Assert.Equal(3f * 2048 / 4096 * 0.966f, ((TestPowerData)received[0]).Value, 4);
				// A second controller must be refused while the first is still registered.
				Assert.Throws<Exception>(() => server.CreateInstance(typeof(IMWDaiController), null));
			}
			finally
			{
				ctl.Disconnect();
				ForgetController();
			}
		}

		[Fact]
		public void RepliesAreDecodedIntoRecords()
		{
			LVMWDaiController ctl = Start("adc1 = 1024\nadc2 = 2048 # ammeter\nvco = 10.24\nswr1 = 100\nswr2 = 200");
			LVAcqDataBuffer amVolt = new LVAcqDataBuffer(AmVoltmeter.DAT_AMVOLTMETER, 16);
			LVAcqDataBuffer freq = new LVAcqDataBuffer((int)LVAcqDataType.COMMANDPACKET, 8);
			LVAcqDataBuffer swr = new LVAcqDataBuffer(0xFA, 8);
			ctl.AddBuffer(amVolt);
			ctl.AddBuffer(freq);
			ctl.AddBuffer(swr);
			ctl.AskAmmeterData();
			ctl.AskVoltmeterData();
			ctl.AskFreq();
			ctl.AskSWRFilterOut();

			byte[] r = amVolt.Read(2000);
			// adc2 = 2048 gives 2048 / 4096 × 3 = 1.5 for the ammeter, and adc1 = 1024 gives 0.75
			// for the voltmeter; the third float stays 0.
			Assert.Equal(new float[] { 1.5f, 0.75f, 0 }, new float[] { BitConverter.ToSingle(r, 0), BitConverter.ToSingle(r, 4), BitConverter.ToSingle(r, 8) });
			// 10.24 GHz is sent as round(10.24 / 0.000512) = 20000 counts and decoded back.
			Assert.Equal(10.24f, BitConverter.ToSingle(freq.Read(2000), 0), 3);
			r = swr.Read(2000);
			Assert.Equal(new float[] { 100, 200 }, new float[] { BitConverter.ToSingle(r, 0), BitConverter.ToSingle(r, 4) });
			ctl.Disconnect();
		}

		[Fact]
		public void ScopeCaptureIsSplitIntoTwoChannels()
		{
			LVMWDaiController ctl = Start("scope1 = 192\nscope2 = 64");
			LVAcqDataBuffer scope = new LVAcqDataBuffer((int)LVAcqDataType.LVScopeMW, 6144);
			ctl.AddBuffer(scope);
			ctl.SetScopeCh1Input(1);
			ctl.SetScopeCh2Input(2);
			ctl.PollScopeAcq();

			// Without the hardware trigger each channel has 512 float samples: channel 1 fills
			// indices 0-511, channel 2 fills 512-1023, and index 1024 is past both, so it reads 0.
			byte[] r = scope.Read(2000);
			// Input 1 and 2 on source 0: no offset, no 0.966 correction; 192/256*3 V and 64/256*3 V.
			Assert.Equal(2.25f, BitConverter.ToSingle(r, 511 * 4));
			Assert.Equal(0.75f, BitConverter.ToSingle(r, 512 * 4));
			Assert.Equal(0f, BitConverter.ToSingle(r, 1024 * 4));
			ctl.Disconnect();
		}

		[Fact]
		public void ConnectionIsLostWhenTheBoxStopsAnswering()
		{
			LVMWDaiController ctl = Start("");
			ConnectEventArgs lost = null;
			ctl.ConnectionLostWith9508 += delegate(object s, ConnectEventArgs e) { lost = e; };
			// Once the file is gone, the next request gets no reply, which should raise the event
			// within 2 s.
			File.Delete(mBox);
			ctl.AskPowerMeterData();
			for (int i = 0; i < 200 && lost == null; i++)
				Thread.Sleep(10);
			Assert.Equal(ConnectState.ConnectionLost, lost.State);
			Assert.False(ctl.IsConnected());
			Assert.True(ctl.ConnectionLost);
		}

		[Fact]
		public void AcquisitionStartedAgainAfterAStopSendsTheCommands()
		{
			LVMWDaiController ctl = Start("");
			// Stopping and starting again must not leave the send queue stalled: the single
			// control register frame has to arrive.
			ctl.Disconnect();
			AcqWrapped box = AcqWrapped.CreateInstance();
			box.SentFrames.Clear();
			ctl.StartAcquisition();
			ctl.SendCtrlReg();
			for (int i = 0; i < 200 && box.SentFrames.Count < 1; i++)
				Thread.Sleep(10);
			ctl.Disconnect();
			Assert.Equal(1, box.SentFrames.Count);
		}

		[Fact]
		public void ConnectFailsWithoutTheBox()
		{
			File.Delete(mBox);
			LVMWDaiController ctl = new LVMWDaiController();
			ctl.Connect();
			Assert.False(ctl.Connected);
		}

		[Fact]
		public void FramesCarryTheirLengthAndEndMark()
		{
			byte[][] frames = { LVMWDaiCommand.SetVCOFreq(5f), LVMWDaiCommand.SetSWRCF(1e9f), LVMWDaiCommand.SetScopeTB(0x01020304),
				LVMWDaiCommand.SendToDAC(new byte[] { 1, 2, 3 }, 2, 4), LVMWDaiCommand.SetADC4(0x31), LVMWDaiCommand.AskFreq() };
			foreach (byte[] f in frames)
			{
				Assert.Equal(0xAA, f[0]);
				Assert.Equal(f.Length - 1, f[2]);
				Assert.Equal(0xAB, f[f.Length - 1]);
			}
			Assert.Equal(new byte[] { 0xAA, 0x03, 0x05, 0xFF, 0x01, 0xAB }, frames[0]);
			Assert.Equal(new byte[] { 0xAA, 0x03, 0x05, 0xFF, 0x03, 0xAB }, LVMWDaiCommand.SetVCOFreq(12f));
			// The 32-bit time base is sent least significant byte first.
			Assert.Equal(new byte[] { 0x04, 0x03, 0x02, 0x01 }, new byte[] { frames[2][3], frames[2][4], frames[2][5], frames[2][6] });
			Assert.Equal(new byte[] { 0xAA, 0x0B, 0x08, 5, 36, 1, 2, 3, 0xAB }, frames[3]);
			Assert.Equal(0x80 + 2 * 8 + 1, LVMWDaiCommand.SetScopeSrc(1, 2, 2)[3]);
		}

		// 100 us of XY sampling (5000): 2^32 - 1 over 5000 / 2560 is 0x83126E97, past int's range.
		[Fact]
		public void ScopeTimeBasePastIntsRangeIsSentWhole()
		{
			LVMWDaiController ctl = Start("");
			AcqWrapped box = AcqWrapped.CreateInstance();
			box.SentFrames.Clear();
			ctl.SendScopeTimeBase(5000);
			for (int i = 0; i < 200 && box.SentFrames.Count < 1; i++)
				Thread.Sleep(10);
			ctl.Disconnect();
			// 0x83126E97 goes out as 97 6E 12 83 with length byte 7, so the value past int's range
			// is not clipped.
			Assert.Equal(new byte[] { 0xAA, 0x08, 0x07, 0x97, 0x6E, 0x12, 0x83, 0xAB }, (byte[])box.SentFrames[0]);
		}

		[Fact]
		public void QueueRefusesRepeatsAndAScanOverAPendingPoll()
		{
			// The controller is never connected, so only the queue's accept or refuse answers are
			// checked.
			LVMWDaiController ctl = new LVMWDaiController();
			ctl.SetRFPower(true);
			Assert.True(ctl.SendCtrlReg());
			// An identical control register send already queued is refused.
			Assert.False(ctl.SendCtrlReg());
			Assert.True(ctl.PollScopeAcq());
			ctl.SetStartScopeAcq(true);
			Assert.False(ctl.SendCtrlReg());
			ctl.SetStartScopeAcq(false);
			ctl.SetVcoModulation(true);
			// Changing VCO modulation alters the register, so this send is new and accepted.
			Assert.True(ctl.SendCtrlReg());
		}

		[Fact]
		public void ControlRegisterSendsRFPowerInverted()
		{
			LVMWDaiController ctl = Start("");
			AcqWrapped box = AcqWrapped.CreateInstance();
			box.SentFrames.Clear();
			ctl.SetRFPower(true);
			ctl.SetPinModulation(true);
			ctl.SendCtrlReg();
			ctl.SetRFPower(false);
			ctl.SendCtrlReg();
			for (int i = 0; i < 200 && box.SentFrames.Count < 2; i++)
				Thread.Sleep(10);
			ctl.Disconnect();
			// With RF on and pin modulation set, byte 0x04 has bit 0 clear; turning RF off sets
			// it, giving 0x05.
			Assert.Equal(new byte[] { 0xAA, 0x02, 0x04, 0x04, 0xAB }, (byte[])box.SentFrames[0]);
			Assert.Equal(0x05, ((byte[])box.SentFrames[1])[3]);
		}
	}
}
