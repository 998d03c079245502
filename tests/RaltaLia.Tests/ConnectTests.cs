using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using RaltaLia.CallaRex;
using RaltaLia.CallaRex.Acq;
using RaltaLia.Instruments.LVPowerMeter;
using RaltaLia.Instruments.LVSmithChart;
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

		/// <summary>
		/// Starts CallaRex with its settings in paramHome and the box there; the program of
		/// paramInstrument serves its port, which an instrument test of this process may hold.
		/// </summary>
		private static LVModularApp Start(string paramHome, Type paramInstrument)
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", paramHome);
			Directory.CreateDirectory(paramHome);
			File.WriteAllText(Path.Combine(paramHome, "box.txt"), "power4 = 5");
			Environment.SetEnvironmentVariable(AcqWrapped.BOX_VARIABLE, Path.Combine(paramHome, "box.txt"));
			((Hashtable)typeof(LVMWDaiAcqFactory).GetField("remoteObjects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
			IChannel served = ChannelServices.GetChannel(paramInstrument.FullName + ".Channel");
			if (served != null)
				ChannelServices.UnregisterChannel(served);

			LVModularApp app = (LVModularApp)Activator.CreateInstance(typeof(CallaRexModule).Assembly.GetType("RaltaLia.CallaRex.CallaRex"), true);
			LVLanguage.InitializeResourceManager();
			app.StartApp();
			LVMessagePopper.Close();
			return app;
		}

		/// <summary>
		/// Instruments menu: the program starts and CallaRex reaches its objects (the instrument and
		/// its form proxy); returns CallaRex's list of them.
		/// </summary>
		private static ArrayList StartInstrument(CallaRexModule paramModule, Type paramInstrument)
		{
			paramModule.StartInstrument(paramInstrument);
			ArrayList linked = ((KnownInstrumentTypeCollection)typeof(LVModule).GetField("mKnownInstruments", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(paramModule))[paramInstrument.Name].RemoteObjects;
			Assert.True(WaitFor(() => linked.Count == 2));
			// The user sees the window first: its Load pumps messages until CallaRex has linked, and
			// Mono's loop would not end on a close taken in there.
			MessageLoop.Wait(() => false, 2000);
			return linked;
		}

		// The program has ended and left its port to the other tests.
		private static bool Ended(int paramPort) => WaitFor(() => { try { new System.Net.Sockets.TcpClient("localhost", paramPort).Close(); return false; } catch (System.Net.Sockets.SocketException) { return true; } });

		[Fact]
		public void TheStartedPowerMeterTakesCallaRexsGainAndClosesWithIt()
		{
			string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			LVModularApp app = Start(home, typeof(LVPowerMeter));
			CallaRexModule module = (CallaRexModule)app.CurrentModule;
			ArrayList linked = StartInstrument(module, typeof(LVPowerMeter));

			// Input 4 at 40 dB: the meter takes gain 4 and its 100 uW range, kept when it closes with CallaRex.
			module.Settings[(int)CallaRexModuleSettings.Setting.Gain4].Value = CallaRexModuleSettings.GainEnum._40_dB;
			app.MainForm.Close();
			string file = Path.Combine(home, "RaltaLia", "PowerMeter.xml");
			Func<string> saved = () => File.Exists(file) ? File.ReadAllText(file) : "";
			Assert.True(WaitFor(() => linked.Count == 0 && saved().Contains("</Settings>")));
			Assert.Contains("<Setting Id=\"1\">4</Setting>", saved());
			Assert.Contains("<Setting Id=\"2\">_100_uW</Setting>", saved());
			Assert.True(Ended(9125));
		}

		[Fact]
		public void TheSmithChartClosedStartsAgain()
		{
			LVModularApp app = Start(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), typeof(LVSmithChart));
			CallaRexModule module = (CallaRexModule)app.CurrentModule;
			ArrayList linked = StartInstrument(module, typeof(LVSmithChart));

			// Its File > Close: CallaRex forgets it, and Tools > Smith Chart starts it again.
			linked.ToArray().OfType<IWindowsFormProxy>().Single().Close();
			Assert.True(WaitFor(() => linked.Count == 0) && Ended(9155));
			StartInstrument(module, typeof(LVSmithChart));

			app.MainForm.Close();
			Assert.True(WaitFor(() => linked.Count == 0) && Ended(9155));
		}
	}
}
