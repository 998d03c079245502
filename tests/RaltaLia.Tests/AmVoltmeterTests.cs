using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.CallaRex.Acq;
using RaltaLia.CallaRex.LVAmVoltmeterMW;
using RaltaLia.Instruments.LVAmVoltmeter;
using RaltaLia.LVMWDaiComm;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>
	/// The ammeter/voltmeter program (013 on 012) started as its Main starts it, against an
	/// acquisition server on 9145 and the box stand-in; one program per process.
	/// </summary>
	[Collection("DAI box")]
	public class AmVoltmeterTests : IClassFixture<AmVoltmeterTests.Program>
	{
		public class Program : IDisposable
		{
			public readonly string Box = Path.GetTempFileName();
			public readonly LVMWDaiController Controller;
			public readonly LVAmVoltmeterMWModule Module;
			public readonly LVAmVoltmeterModuleForm Form;

			public Program()
			{
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
				Environment.SetEnvironmentVariable(AcqWrapped.BOX_VARIABLE, Box);
				File.WriteAllText(Box, "adc1 = 1260\nadc2 = 546");
				((Hashtable)typeof(LVMWDaiAcqFactory).GetField("remoteObjects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
				Controller = (LVMWDaiController)new LVMWDaiAcqFactory().CreateInstance(typeof(IMWDaiController), null);
				Controller.Connect();
				Controller.StartAcquisition();

				Module = new LVAmVoltmeterMWModule(IntPtr.Zero);
				Module.Initialize();
				new LVAmVoltmeter(Module, "tcp://localhost:9145/CallaRexAcq.rem", "");
				Module.StartThreads();
				Form = (LVAmVoltmeterModuleForm)Module.ModuleForm;
				Form.Show();	// starts the continuous refresh
			}

			public void Dispose()
			{
				// The program ends with its window; here the refresh timer is stopped first.
				if ((int)Module.Settings[(int)LVAmVoltmeterSettings.Setting.Refresh].Value == (int)LVAmVoltmeterSettings.RefreshMode.ContinuousRefresh)
					Form.Menu.MenuItems[1].MenuItems[1].PerformClick();
				Form.Close();
				Controller.StopAcquisition();
				File.Delete(Box);
			}
		}

		private readonly Program mProgram;

		public AmVoltmeterTests(Program program)
		{
			mProgram = program;
		}

		private static bool WaitFor(Func<bool> condition) => MessageLoop.Wait(condition, 3000);

		private bool Shows(string current, string voltage)
		{
			return WaitFor(() => mProgram.Form.DisplayForm.DisplayAValue == current && mProgram.Form.DisplayForm.DisplayVValue == voltage);
		}

		private void Menu(int menu, int item)
		{
			mProgram.Form.Menu.MenuItems[menu].MenuItems[item].PerformClick();
		}

		private void SetRefresh(LVAmVoltmeterSettings.RefreshMode mode)
		{
			if ((int)mProgram.Module.Settings[(int)LVAmVoltmeterSettings.Setting.Refresh].Value != (int)mode)
				Menu(1, 1);	// View > Continuous Refresh toggles
		}

		[Fact]
		public void RefreshShowsOneReadingAndContinuousRefreshFollowsTheBox()
		{
			SetRefresh(LVAmVoltmeterSettings.RefreshMode.Stopped);
			File.WriteAllText(mProgram.Box, "adc1 = 1260\nadc2 = 546");
			// View > Refresh. Ammeter 3 V * 546 / 4096 = 0.4 V gives 0.4 * 2.5 = 1 mA; voltmeter
			// 3 V * 1260 / 4096 = 0.923 V gives (0.923 - 0.385) / 0.538 = 1 V.
			Menu(1, 0);
			Assert.True(Shows("1.00", "1.00"));

			File.WriteAllText(mProgram.Box, "adc1 = 2000\nadc2 = 1092");
			Assert.False(Shows("2.00", "2.01"));

			Menu(1, 1);
			Assert.True(Shows("2.00", "2.01"));
		}

		[Fact]
		public void ZeroAdjustStoresBothOffsetsInFourSteps()
		{
			SetRefresh(LVAmVoltmeterSettings.RefreshMode.ContinuousRefresh);
			File.WriteAllText(mProgram.Box, "adc1 = 1260\nadc2 = 546");
			Assert.True(Shows("1.00", "1.00"));
			AcqWrapped.CreateInstance().SentFrames.Clear();

			// What Options > Zero Adjust does once its warning is accepted.
			mProgram.Module.Settings[(int)LVAmVoltmeterSettings.Setting.ZeroAdjust].Value = 1;
			Assert.True(WaitFor(() => (int)mProgram.Module.Settings[(int)LVAmVoltmeterSettings.Setting.WTVzeroAdjustState].Value == 0));

			// Voltmeter (ADC 1) then ammeter (ADC 2): reference source 0x20, then back to the probe,
			// each with gain 1.
			Func<byte[][]> adcFrames = () => AcqWrapped.CreateInstance().SentFrames.ToArray().Cast<byte[]>().Where(f => f[1] == 0x05 || f[1] == 0x06).ToArray();
			WaitFor(() => adcFrames().Length >= 4);
			Assert.Equal(new byte[][] {
				new byte[] { 0xAA, 0x05, 0x04, 0x21, 0xAB }, new byte[] { 0xAA, 0x05, 0x04, 0x01, 0xAB },
				new byte[] { 0xAA, 0x06, 0x04, 0x21, 0xAB }, new byte[] { 0xAA, 0x06, 0x04, 0x01, 0xAB } }, adcFrames());

			// The stand-in reads the same input on both sources, so the offsets are the readings:
			// 0 mA, and (0 - 0.385) / 0.538 = -0.72 V; a raised input reads above them.
			Assert.True(Shows("0.00", "-0.72"));
			File.WriteAllText(mProgram.Box, "adc1 = 2000\nadc2 = 1092");
			Assert.True(Shows("1.00", "0.29"));

			// Zeroing with both inputs at 0 V leaves no offsets for the other tests.
			File.WriteAllText(mProgram.Box, "");
			mProgram.Module.Settings[(int)LVAmVoltmeterSettings.Setting.ZeroAdjust].Value = 1;
			Assert.True(WaitFor(() => (int)mProgram.Module.Settings[(int)LVAmVoltmeterSettings.Setting.WTVzeroAdjustState].Value == 0));
		}

		[Fact]
		public void TheRangeFollowsTheGainOfItsInput()
		{
			LVAmVoltmeterModuleForm form = mProgram.Form;
			ProgressBar bar = (ProgressBar)typeof(LVAmVoltmeterDisplayForm).GetField("progressBarAPercent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form.DisplayForm);

			form.SetMWGain((int)LVAmVoltmeterSettings.ModuleDaiPort.AmmeterPort, (int)LVAmVoltmeterSettings.MWGain.G10);
			form.SetMWGain((int)LVAmVoltmeterSettings.ModuleDaiPort.AmmeterPort, 3);
			form.SetMWGain((int)LVAmVoltmeterSettings.ModuleDaiPort.VoltmeterPort, (int)LVAmVoltmeterSettings.MWGain.G100);
			Assert.Equal(2, mProgram.Module.Settings[(int)LVAmVoltmeterSettings.Setting.ARange].Value);
			Assert.Equal(4, mProgram.Module.Settings[(int)LVAmVoltmeterSettings.Setting.VRange].Value);

			// 0.3 mA on the 0.75 mA range of gain 10 fills 40 % of the bar.
			form.UpdateDisplayA(0.3f);
			Assert.True(WaitFor(() => bar.Value == 40));
			form.SetMWGain((int)LVAmVoltmeterSettings.ModuleDaiPort.AmmeterPort, (int)LVAmVoltmeterSettings.MWGain.G1);
			form.SetMWGain((int)LVAmVoltmeterSettings.ModuleDaiPort.VoltmeterPort, (int)LVAmVoltmeterSettings.MWGain.G1);
		}
	}
}
