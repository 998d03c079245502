/*
 * Drives an instrument manager over a duplex net.tcp channel, with a callback object in this
 * process standing in for the instrument. The derived manager records the command it receives, and
 * the callback records what the manager pushes back. The first test must run its steps in order:
 * add and start the instrument, register it over the channel, report it loaded, exchange commands,
 * then close it. The other tests check that 30 port lookups give distinct ports and that the main
 * window's menu flags show only their own items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using RaltaLia.App;
using Xunit;

namespace RaltaLia.Tests
{
	/// <summary>
	/// Part 001: the instrument manager's WCF path with an instrument callback in this process,
	/// its port probe, and the main window's menu rules.
	/// </summary>
	[Collection("WinForms")]
	public class AppShellTests
	{
		/// <summary>
		/// With this off, callbacks run on WCF threads instead of being posted to a captured
		/// synchronization context that the sleeping test thread would never pump.
		/// </summary>
		[CallbackBehavior(UseSynchronizationContext = false)]
		private class Instrument : ICommCallbackContract
		{
			/// <summary>
			/// Callback threads append to this list, so every access, including the test's reads,
			/// takes the lock; entries keep arrival order.
			/// </summary>
			public List<string> Calls = new List<string>();
			public void CloseInstrument() { lock (Calls) Calls.Add("Close"); }
			public void TranslateInstrument(string language) { lock (Calls) Calls.Add("Language " + language); }
			public void RestoreInstrumentSettings() { lock (Calls) Calls.Add("Restore"); }
			public void ReceiveCommand(string commandID) { lock (Calls) Calls.Add(commandID); }
			/// <summary>
			/// Only the first parameter is kept, so "Level" with { 5 } is recorded as "Level 5".
			/// </summary>
			public void ReceiveCommandWithParams(string commandID, object[] parameters) { lock (Calls) Calls.Add(commandID + " " + parameters[0]); }
		}

		private class Mngr : InstrumentMngr
		{
			public CommandEventArgs Received;
			public Mngr() : base(true) { }
			/// <summary>
			/// Keeps the last command the instrument sent so the test can inspect it instead of the
			/// base handling it.
			/// </summary>
			protected override void CommandReceived(CommandEventArgs e) { Received = e; }
		}

		/// <summary>
		/// Polls up to 100 times at 50 ms (about 5 s), then asserts once more so that a timeout
		/// fails the test.
		/// </summary>
		private static void WaitFor(Func<bool> paramDone)
		{
			for (int i = 0; i < 100 && !paramDone(); i++)
				Thread.Sleep(50);
			Assert.True(paramDone());
		}

		[Fact]
		public void Manager_registers_a_started_instrument_commands_it_and_closes_it()
		{
			Mngr aMngr = new Mngr();
			Instrument aInstrument = new Instrument();
			ICommContract aComm = null;
			try
			{
				// Id 3 is bound to this path, and the instrument stays Pending after starting
				// until a channel registers that path.
				aMngr.AddInstrument(3, "/bin/true");
				aMngr.StartInstrument(3);
				Assert.Equal(InstrumentMngr.InstrumentStatus.Pending, aMngr.GetInstrumentStatus(3));

				aComm = new DuplexChannelFactory<ICommContract>(new InstanceContext(aInstrument), new NetTcpBinding(),
					new EndpointAddress("net.tcp://localhost:" + aMngr.WcfPort + "/InstrumentChannel")).CreateChannel();
				// An unknown path gets -1; the added path gets its id 3 and moves the status to
				// Connected.
				Assert.Equal(-1, aComm.RegisterInstrument("/bin/false"));
				Assert.Equal(3, aComm.RegisterInstrument("/bin/true"));
				Assert.Equal(InstrumentMngr.InstrumentStatus.Connected, aMngr.GetInstrumentStatus(3));
				aComm.InstrumentLoaded(3);
				WaitFor(() => aMngr.GetInstrumentStatus(3) == InstrumentMngr.InstrumentStatus.Loaded);

				aComm.SendCommand(3, "Zoom", new object[] { 2 });
				WaitFor(() => aMngr.Received != null);
				Assert.Equal("Zoom", aMngr.Received.CommandID);

				aMngr.SendCommandToInstrument(3, "Run");
				// Id 4 was never added, so "Stop" must not reach this callback; the expected list
				// below has no "Stop".
				aMngr.SendCommandToInstrument(4, "Stop");
				aMngr.SendCommandToInstrument(3, "Level", new object[] { 5 });
				aMngr.Language = "fr";
				aMngr.RestoreInstrumentsSettings();
				aMngr.CloseInstruments();
				// Pushed calls arrive asynchronously, so the test waits for all five before
				// comparing their order.
				WaitFor(() => { lock (aInstrument.Calls) return aInstrument.Calls.Count == 5; });
				Assert.Equal(new[] { "Run", "Level 5", "Language fr", "Restore", "Close" }, aInstrument.Calls);
				Assert.Equal(InstrumentMngr.InstrumentStatus.Closed, aMngr.GetInstrumentStatus(3));
			}
			finally
			{
				// Abort rather than Close, since Close can throw on a faulted channel and would
				// hide the test's own failure.
				if (aComm != null)
					((ICommunicationObject)aComm).Abort();
				aMngr.Dispose();
			}
		}

		[Fact]
		public void FindAvailablePort_never_hands_out_a_port_twice()
		{
			List<int> aPorts = Enumerable.Range(0, 30).Select(i => InstrumentMngr.FindAvailablePort()).ToList();
			Assert.Equal(aPorts.Count, aPorts.Distinct().Count());
		}

		private class Shell : AppForm
		{
			public bool Shown(string paramName)
			{
				// Reads AppForm's private field by name: a ToolStripItem counts as shown when
				// Available, any other control when Enabled.
				object aItem = typeof(AppForm).GetField(paramName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(this);
				return aItem is System.Windows.Forms.ToolStripItem
					? ((System.Windows.Forms.ToolStripItem)aItem).Available
					: ((System.Windows.Forms.Control)aItem).Enabled;
			}
		}

		[Fact]
		public void Menu_flags_and_resource_keys_show_only_their_items()
		{
			using (Shell aForm = new Shell())
			{
				aForm.MenuDrawing = false;
				Assert.False(aForm.Shown("instrumentsMenuItem"));
				Assert.False(aForm.Shown("tabsMenuItem"));
				Assert.False(aForm.Shown("aboutMenuItem"));

				// Each flag or key turns on only its own items: the function generator item but
				// not the oscilloscope, tab 2 but not tab 1, and the file strip but not print.
				aForm.MenuFunctGen = true;
				aForm.ResKeyTab2 = "Tab2";
				aForm.MenuFile = true;
				Assert.True(aForm.Shown("instrumentsMenuItem"));
				Assert.True(aForm.Shown("instrumentsToolStrip"));
				Assert.True(aForm.Shown("functGenMenuItem"));
				Assert.False(aForm.Shown("oscilloscopeMenuItem"));
				Assert.True(aForm.Shown("tabsMenuItem"));
				Assert.True(aForm.Shown("tab2MenuItem"));
				Assert.False(aForm.Shown("tab1MenuItem"));
				Assert.True(aForm.Shown("fileToolStrip"));
				Assert.False(aForm.Shown("printMenuItem"));
			}
		}
	}
}
