using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.CallaRex;
using RaltaLia.CallaRex.Acq;
using RaltaLia.Localization;
using RaltaLia.LVMWDaiComm;
using RaltaLia.Windows.Forms;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>CallaRex as it starts: module, main form and settings against the box stand-in.</summary>
	[Collection("DAI box")]
	public class CallaRexTests
	{
		private static bool WaitFor(Func<bool> condition) => MessageLoop.Wait(condition, 3000);

		private static bool Sent(params byte[] frame)
		{
			return WaitFor(() => AcqWrapped.CreateInstance().SentFrames.ToArray().Any(f => ((byte[])f).SequenceEqual(frame)));
		}

		[Fact]
		public void AboutGivesTheMainWindowBackAndOpensAgain()
		{
			// Help > About, OK, twice.
			using (LVAboutMWForm about = new LVAboutMWForm())
			{
				MessageLoop.ClickOver(about, "okButton");
				MessageLoop.ClickOver(about, "okButton");
			}
		}

		/// <summary>
		/// Starts CallaRex with its settings in a new folder and the box reading paramBox.
		/// </summary>
		private static LVModularApp Start(string paramBox)
		{
			string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
			string box = Path.Combine(home, "box.txt");
			Directory.CreateDirectory(home);
			File.WriteAllText(box, paramBox);
			Environment.SetEnvironmentVariable(AcqWrapped.BOX_VARIABLE, box);
			// The factory hands out one controller per process; another test may have made it.
			((Hashtable)typeof(LVMWDaiAcqFactory).GetField("remoteObjects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();

			LVModularApp app = (LVModularApp)Activator.CreateInstance(typeof(CallaRexModule).Assembly.GetType("RaltaLia.CallaRex.CallaRex"), true);
			LVLanguage.InitializeResourceManager();
			Assert.NotNull(app.StartApp());
			LVMessagePopper.Close();
			return app;
		}

		[Fact]
		public void SettingsReachTheBoxAndTheLanguageIsKept()
		{
			LVModularApp app = Start("vco = 10.25");
			CallaRexModule module = (CallaRexModule)app.CurrentModule;
			CallaRexModuleSettings settings = (CallaRexModuleSettings)module.Settings;
			CallaRexModuleFrm form = (CallaRexModuleFrm)app.MainForm;
			Assert.True((bool)app.Settings[(int)CallaRexSettings.Setting.Connected].Value);

			// Input 1 at 20 dB: gain 0x02 + V diode 0x00 + 10 kHz filter 0x00 to ADC 1.
			settings[CallaRexModuleSettings.Setting.Gain1].Value = CallaRexModuleSettings.GainEnum._20_dB;
			Assert.True(Sent(0xAA, 0x05, 0x04, 0x02, 0xAB));
			// RF power off sets bit 0 of the control register.
			settings[CallaRexModuleSettings.Setting.Power].Value = Acq.OnOffEnum.Off;
			Assert.True(Sent(0xAA, 0x02, 0x04, 0x01, 0xAB));

			AcqWrapped.CreateInstance().SentFrames.Clear();
			form.ResetSystem();
			Assert.Equal(CallaRexModuleSettings.GainEnum._0_dB, settings[CallaRexModuleSettings.Setting.Gain1].Value);
			Assert.True(Sent(0xAA, 0x05, 0x04, 0x01, 0xAB));
			Assert.True(Sent(0xAA, 0x02, 0x04, 0x00, 0xAB));

			// The meter asks the box for the VCO frequency while it is shown.
			form.FrequencyForm.Show();
			Assert.True(WaitFor(() => Math.Abs(module.CurrentVCOFreq - 10.25f) < 0.001f));
			form.FrequencyForm.Hide();

			app.Settings[(int)CallaRexSettings.Setting.Language].Value = "fr";
			Assert.Equal("fr", Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
			// File > Exit: closing the main form disposes it and the app, which saves the settings.
			form.Show();
			form.Close();
			Assert.True(form.IsDisposed);

			CallaRexSettings restarted = new CallaRexSettings();
			restarted.Load(new LVXmlSettingsPersistor());
			Assert.Equal("fr", restarted[CallaRexSettings.Setting.Language].Value);
			Assert.Equal("fr", LVApp.getLanguageFromFile("CALLAREX"));
			LVLanguage.SetLanguage("en");
		}

		[Fact]
		public void ThePanelShowsPinModulationAndItReachesTheBox()
		{
			LVModularApp app = Start("");
			CallaRexModuleFrm form = (CallaRexModuleFrm)app.MainForm;
			LVSetting modulation = ((CallaRexModule)app.CurrentModule).Settings[(int)CallaRexModuleSettings.Setting.Modulation];
			form.Show();

			// The grid shows the setting in its group (Mono's grid leaves out one named as its group).
			PropertyGrid grid = form.SettingsPanel.Controls.OfType<PropertyGrid>().Single();
			GridItem root = grid.SelectedGridItem;
			while (root.Parent != null)
				root = root.Parent;
			GridItem item = root.GridItems.Cast<GridItem>().Single(c => c.Label == modulation.Category).GridItems.Cast<GridItem>().Single(i => i.Label == modulation.Name);
			// Choosing On there sets the PIN modulation bit (0x04) of the box's control register.
			AcqWrapped.CreateInstance().SentFrames.Clear();
			item.PropertyDescriptor.SetValue(grid.SelectedObject, Acq.OnOffEnum.On);
			Assert.True(Sent(0xAA, 0x02, 0x04, 0x04, 0xAB));
			form.Close();
		}
	}
}
