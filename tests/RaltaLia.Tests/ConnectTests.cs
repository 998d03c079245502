using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using RaltaLia.CallaRex;
using RaltaLia.CallaRex.Acq;
using RaltaLia.Instruments.LVPowerMeter;
using RaltaLia.Localization;
using RaltaLia.LVMWDaiComm;
using RaltaLia.Windows.Forms;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>CallaRex linked to an instrument program it starts, by its factory on localhost.</summary>
	[Collection("DAI box")]
	public class ConnectTests
	{
		private static bool WaitFor(Func<bool> condition) => MessageLoop.Wait(condition, 30000);

		[Fact]
		public void TheStartedPowerMeterTakesCallaRexsGainAndClosesWithIt()
		{
			string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
			Directory.CreateDirectory(home);
			File.WriteAllText(Path.Combine(home, "box.txt"), "power4 = 5");
			Environment.SetEnvironmentVariable(AcqWrapped.BOX_VARIABLE, Path.Combine(home, "box.txt"));
			((Hashtable)typeof(LVMWDaiAcqFactory).GetField("remoteObjects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
			// The power meter program serves port 9125; a power meter test of this process may hold it.
			IChannel served = ChannelServices.GetChannel(typeof(LVPowerMeter).FullName + ".Channel");
			if (served != null)
				ChannelServices.UnregisterChannel(served);

			LVModularApp app = (LVModularApp)Activator.CreateInstance(typeof(CallaRexModule).Assembly.GetType("RaltaLia.CallaRex.CallaRex"), true);
			LVLanguage.InitializeResourceManager();
			app.StartApp();
			LVMessagePopper.Close();
			CallaRexModule module = (CallaRexModule)app.CurrentModule;

			// Instruments > Power Meter: the program starts and CallaRex reaches its form proxy.
			module.StartInstrument(typeof(LVPowerMeter));
			ArrayList linked = ((KnownInstrumentTypeCollection)typeof(LVModule).GetField("mKnownInstruments", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(module))["LVPowerMeter"].RemoteObjects;
			Assert.True(WaitFor(() => linked.Count == 2));
			// The user sees the window first: its Load pumps messages until CallaRex has linked, and
			// Mono's loop would not end on a close taken in there.
			MessageLoop.Wait(() => false, 2000);

			// Input 4 at 40 dB: the meter takes gain 4 and its 100 uW range, kept when it closes with CallaRex.
			module.Settings[(int)CallaRexModuleSettings.Setting.Gain4].Value = CallaRexModuleSettings.GainEnum._40_dB;
			app.MainForm.Close();
			string file = Path.Combine(home, "RaltaLia", "PowerMeter.xml");
			Func<string> saved = () => File.Exists(file) ? File.ReadAllText(file) : "";
			Assert.True(WaitFor(() => linked.Count == 0 && saved().Contains("</Settings>")));
			Assert.Contains("<Setting Id=\"1\">4</Setting>", saved());
			Assert.Contains("<Setting Id=\"2\">_100_uW</Setting>", saved());
			// The program has ended and left its port to the other tests.
			Assert.True(WaitFor(() => { try { new System.Net.Sockets.TcpClient("localhost", 9125).Close(); return false; } catch (System.Net.Sockets.SocketException) { return true; } }));
		}
	}
}
