using System;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.CallaRex.Acq;
using RaltaLia.CallaRex.LVPowerMeterMW;
using RaltaLia.Instruments.LVPowerMeter;
using RaltaLia.LVMWDaiComm;
using Xunit;
using static RaltaLia.Tests.MessageLoop;

namespace RaltaLia.Tests
{
	/// <summary>
	/// Power meter (007, 017) against the acquisition server and the box stand-in.
	/// </summary>
	[Collection("DAI box")]
	public class PowerMeterTests
	{
		private static ToolStripButton Button(Control paramForm, string paramTag)
		{
			foreach (Control aControl in paramForm.Controls)
				if (aControl is ToolStrip)
					foreach (ToolStripItem aItem in ((ToolStrip)aControl).Items)
						if ((string)aItem.Tag == paramTag)
							return (ToolStripButton)aItem;
			return null;
		}

		private static float Shown(LVPowerMeterModuleForm paramForm)
		{
			return Convert.ToSingle(paramForm.DisplayForm.DisplayValue);
		}

		// DAC 4 as the box stand-in last received it.
		private static int Dac4()
		{
			return (int)typeof(AcqWrapped).GetField("mDac4", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AcqWrapped.CreateInstance());
		}

		[Fact]
		public void ReadingFollowsTheBoxAfterZeroAdjustInTheGainOrder()
		{
			// The server reads the record class by its program's name; this test host's domain
			// does not look for .exe files, so hand it the loaded one.
			AppDomain.CurrentDomain.AssemblyResolve += delegate(object s, ResolveEventArgs e) { return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName == e.Name); };
			string aBox = Path.GetTempFileName();
			Environment.SetEnvironmentVariable(AcqWrapped.BOX_VARIABLE, aBox);
			File.WriteAllText(aBox, "power4 = 5");
			// The server hands out the one controller it keeps; forget any other test's.
			Hashtable aServed = (Hashtable)typeof(LVMWDaiAcqFactory).GetField("remoteObjects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			aServed.Clear();
			LVMWDaiController aCtl = (LVMWDaiController)new LVMWDaiAcqFactory().CreateInstance(typeof(IMWDaiController), null);
			aCtl.Connect();
			aCtl.StartAcquisition();
			aCtl.SetADC4Gain(1);
			try
			{
				// The program as its Main builds it; the test plays the host, which switches the box's
				// RF output when the instrument asks.
				LVPowerMeterMWModule aModule = new LVPowerMeterMWModule(IntPtr.Zero);
				aModule.Initialize();
				LVPowerMeter aApp = new LVPowerMeter(aModule, "tcp://localhost:9145/CallaRexAcq.rem", "");
				aApp.SettingRFPower += delegate(LVInstrumentEventArgs e, bool rf) { aCtl.SetRFPower(rf); aCtl.SendCtrlReg(); };
				// Started with -lvqcmode: the AC and DC test buttons join the toolbar.
				aModule.ProgramMode = 1;
				aModule.StartThreads();
				LVPowerMeterModuleForm aForm = (LVPowerMeterModuleForm)aModule.ModuleForm;
				aForm.Show();
				Assert.True(Wait(() => (bool)aModule.Settings[4].Value, 5000));

				// 40 dB (gain 4) before 0 dB and 20 dB: refused with a message that says so.
				aModule.Settings[1].Value = 4;
				string aRefusal = null;
				Form aMessage = null;
				System.Windows.Forms.Timer aCloser = new System.Windows.Forms.Timer();
				aCloser.Interval = 200;
				aCloser.Tick += delegate
				{
					Form aShown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox") && f.Visible);
					if (aShown != null)
					{
						aMessage = aShown;
						aRefusal = (string)aMessage.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aMessage);
						aMessage.Close();
					}
				};
				aCloser.Start();
				Button(aForm, "View.ZeroAdjust").PerformClick();
				aCloser.Stop();
				Assert.Equal("Zero adjust the 0 dB and 20 dB gains before the 40 dB gain.", aRefusal);
				Assert.Equal(0, (int)aModule.Settings[3].Value);

				// At 0 dB the stages run to their end and the reading follows the box.
				aModule.Settings[1].Value = 1;
				Button(aForm, "View.ZeroAdjust").PerformClick();
				Assert.True(Wait(() => aForm.ZeroAdjusted && (int)aModule.Settings[3].Value == 0, 60000));
				Assert.True(Wait(() => Math.Abs(Shown(aForm) - 5f) < 0.1f, 10000), aForm.DisplayForm.DisplayValue);
				File.WriteAllText(aBox, "power4 = 2");
				Assert.True(Wait(() => Math.Abs(Shown(aForm) - 2f) < 0.1f, 10000), aForm.DisplayForm.DisplayValue);
				Button(aForm, "View.Log").PerformClick();
				Assert.True(Wait(() => Math.Abs(Shown(aForm) - 3.01f) < 0.1f, 10000), aForm.DisplayForm.DisplayValue);
				// No power gives the floor of -90 dBm.
				aModule.SetRFPower(false);
				Assert.True(Wait(() => Shown(aForm) == -90f, 10000), aForm.DisplayForm.DisplayValue);

				// Options > Power Factor: 1.5 refused with a message, then 1, OK. Mono finalizes the
				// dropped dialog and the message box it owned, at exit at the latest, on the finalizer
				// thread; neither finalizer may work on the dialog's window.
				LVPowerMeterPowerFactorForm aFactor = null;
				aMessage = null;
				System.Windows.Forms.Timer aUser = new System.Windows.Forms.Timer();
				aUser.Interval = 200;
				aUser.Tick += delegate
				{
					LVPowerMeterPowerFactorForm aShown = Application.OpenForms.OfType<LVPowerMeterPowerFactorForm>().FirstOrDefault(f => f.Visible && f.Enabled);
					if (aShown != null)
					{
						aFactor = aShown;
						aFactor.Controls["textBoxFactor"].Text = aMessage == null ? "1.5" : "1";
						((Button)aFactor.Controls["buttonOK"]).PerformClick();
					}
				};
				aUser.Start();
				aCloser.Start();
				((MenuItem)typeof(LVPowerMeterModuleForm).GetField("powerFactorMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aForm)).PerformClick();
				aUser.Stop();
				aCloser.Stop();
				Assert.NotNull(aMessage);
				bool aTouched = false;
				aFactor.ControlRemoved += delegate { aTouched = true; };
				MethodInfo aFinalize = typeof(object).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance);
				aFinalize.Invoke(aMessage, null);
				if (!aFactor.IsDisposed)
					aFinalize.Invoke(aFactor, null);
				Assert.False(aTouched);

				// One of each test button (the window loads once); each drives DAC 4 of the box.
				Assert.Equal(new[] { "View.Log", "View.ZeroAdjust", "View.AC", "View.DC" }, aForm.Controls.OfType<ToolStrip>().First().Items.Cast<ToolStripItem>().Select(i => (string)i.Tag));
				Button(aForm, "View.DC").PerformClick();
				Assert.True(Wait(() => Dac4() == 0xFFFFF0, 2000));
				Button(aForm, "View.AC").PerformClick();
				Assert.True(Wait(() => Dac4() == 0, 2000));
				aForm.Close();
			}
			finally
			{
				aCtl.Disconnect();
				aServed.Clear();
				File.Delete(aBox);
			}
		}

		[Fact]
		public void PowerFactorStaysWithinHalfToOne()
		{
			LVPowerMeterSettings aSettings = new LVPowerMeterSettings();
			aSettings[LVPowerMeterSettings.Setting.PowerFactor].Value = 0.5f;
			Assert.ThrowsAny<Exception>(() => aSettings[LVPowerMeterSettings.Setting.PowerFactor].Value = 1.1f);
			Assert.ThrowsAny<Exception>(() => aSettings[LVPowerMeterSettings.Setting.PowerFactor].Value = 0.4f);
			Assert.Equal(0.5f, aSettings[LVPowerMeterSettings.Setting.PowerFactor].Value);
		}
	}
}
