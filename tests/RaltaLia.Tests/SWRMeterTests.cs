using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.CallaRex.Acq;
using RaltaLia.CallaRex.LVSWRMeterMW;
using RaltaLia.Instruments.LVSWRMeter;
using RaltaLia.LVMWDaiComm;
using Xunit;
using static RaltaLia.Tests.MessageLoop;

namespace RaltaLia.Tests
{
	/// <summary>
	/// SWR meter (008, 020) against the acquisition server and the box stand-in.
	/// </summary>
	[Collection("DAI box")]
	public class SWRMeterTests
	{
		private static bool Near(LVSWRMeterModuleForm paramForm, float paramValue)
		{
			return Math.Abs(Convert.ToSingle(paramForm.DisplayForm.DisplayValue) - paramValue) < 0.02f;
		}

		private static void Click(Control paramForm, string paramTag)
		{
			foreach (ToolStrip aStrip in paramForm.Controls.OfType<ToolStrip>())
				foreach (ToolStripItem aItem in aStrip.Items)
					if ((string)aItem.Tag == paramTag)
						aItem.PerformClick();
		}

		// Box counts 3000 and 2048 read 0.2324 of half scale: 0.2324 * 3 * 2.4 = 1.673 at gain 1.
		[Fact]
		public void RatioFollowsTheBoxAgainstTheReferenceInLinearAndDecibels()
		{
			string aBox = Path.GetTempFileName();
			Environment.SetEnvironmentVariable(AcqWrapped.BOX_VARIABLE, aBox);
			File.WriteAllText(aBox, "swr1 = 3000\nswr2 = 2048");
			// The one controller, as the main program gets it, so that the instrument finds it too.
			LVMWDaiAcqFactory aAcq = new LVMWDaiAcqFactory();
			LVMWDaiController aCtl = (LVMWDaiController)(aAcq.GetInstanceOf(typeof(IMWDaiController)) ?? aAcq.CreateInstance(typeof(IMWDaiController), null));
			aCtl.Connect();
			aCtl.StartAcquisition();
			try
			{
				// The program as its Main builds it, its start dialog due (as after Reset Options).
				LVSWRMeterMWModule aModule = new LVSWRMeterMWModule(IntPtr.Zero);
				aModule.Initialize();
				aModule.Settings[(int)LVSWRMeterSettings.Setting.Gain].Value = 1;
				aModule.Settings[(int)LVSWRMeterSettings.Setting.ShowWarning].Value = true;
				LVSWRMeter aApp = new LVSWRMeter(aModule, "tcp://localhost:9145/CallaRexAcq.rem", "");
				aModule.StartThreads();
				LVSWRMeterModuleForm aForm = (LVSWRMeterModuleForm)aModule.ModuleForm;
				bool aStartShown = false;
				System.Windows.Forms.Timer aCloser = new System.Windows.Forms.Timer();
				aCloser.Interval = 200;
				aCloser.Tick += delegate
				{
					foreach (LVSWRMeterStartForm aStart in Application.OpenForms.OfType<LVSWRMeterStartForm>().ToList())
					{
						aStartShown = true;
						aStart.Close();
					}
				};
				aCloser.Start();
				aForm.Show();
				Assert.True(Wait(() => aStartShown, 5000));
				aCloser.Stop();
				Assert.False((bool)aModule.Settings[(int)LVSWRMeterSettings.Setting.ShowWarning].Value);

				// Level bar: 1.673 of a 3 full scale. No reference yet: the ratio shows 0.
				Label aLevel = (Label)aForm.DisplayForm.Controls.Find("labelSignalLevel", true)[0];
				Assert.True(Wait(() => aLevel.Text.EndsWith(" 55 %"), 10000), aLevel.Text);
				Assert.Equal("0.00", aForm.DisplayForm.DisplayValue);

				// Reference at 1.673, then the box drops to 0.971 (2600): sqrt(1.673 / 0.971) = 1.31.
				Click(aForm, "Options.SetReference");
				Assert.True(Wait(() => Near(aForm, 1f), 5000), aForm.DisplayForm.DisplayValue);
				File.WriteAllText(aBox, "swr1 = 2600\nswr2 = 2048");
				Assert.True(Wait(() => Near(aForm, 1.313f), 20000), aForm.DisplayForm.DisplayValue);
				Assert.True(Wait(() => aLevel.Text.EndsWith(" 32 %"), 5000), aLevel.Text);

				// dB: 10 log10(0.971 / 1.673) = -2.36.
				Click(aForm, "View.Log");
				Assert.True(Wait(() => Near(aForm, -2.36f), 5000), aForm.DisplayForm.DisplayValue);
				Assert.Equal("dB", aForm.GetUnits());

				// Gain 2 from the main program (port 3) makes the full scale 0.3: 10 dB down.
				IFactory aFactory = (IFactory)Activator.GetObject(typeof(IFactory), "tcp://localhost:9135/LVSWRMeterFactory.rem");
				((IDataInstrumentProxy)aFactory.CreateInstance(typeof(IWindowsFormProxy), null)).SetMWGain(3, 2);
				Assert.True(Wait(() => Near(aForm, -12.36f), 20000), aForm.DisplayForm.DisplayValue);

				// The slider's middle gives 1000 Hz; three quarters give 1050 Hz, sent to the box.
				TrackBar aSlider = (TrackBar)aForm.DisplayForm.Controls.Find("trackBarCFreq", true)[0];
				aSlider.Value = 4500;
				typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(aSlider, new object[] { EventArgs.Empty });
				Assert.Equal(1050f, (float)aModule.Settings[(int)LVSWRMeterSettings.Setting.CenterFrequency].Value);
				byte[] aCommand = LVMWDaiCommand.SetSWRCF(1050f);
				Assert.True(Wait(() => AcqWrapped.CreateInstance().SentFrames.ToArray().Cast<byte[]>()
					.Any(f => f.SequenceEqual(aCommand)), 5000));

				// File > Close tells the host.
				bool aClosing = false;
				aApp.Closing += delegate { aClosing = true; };
				aForm.Close();
				Assert.True(Wait(() => aClosing, 5000));
			}
			finally
			{
				aCtl.Disconnect();
				AcqTests.ForgetController();
				File.Delete(aBox);
			}
		}
	}
}
