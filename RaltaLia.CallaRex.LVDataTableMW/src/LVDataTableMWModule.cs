using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.Instruments.LVDataTable;
using RaltaLia.Localization;

namespace RaltaLia.CallaRex.LVDataTableMW
{
	/// <summary>
	/// The data table program: started by CallaRex with its acquisition factory address and main
	/// window handle; it opens the graph instrument the table asks for.
	/// </summary>
	public class LVDataTableMWModule : LVDataTableModule
	{
		[STAThread]
		static void Main(string[] args)
		{
			LVLanguage.InitializeResourceManager();
			if (LVApp.getLanguageFromFile("CALLAREX") != null)
				LVLanguage.SetLanguage(LVApp.getLanguageFromFile("CALLAREX"));
			// args[0]: the service address, args[1]: the parent window handle in decimal.
			string uri = args.Length >= 2 ? args[0] : "tcp://localhost:9145/CallaRexAcq.rem";
			string hMainWnd = args.Length >= 2 ? args[1] : "";
			LVDataTableMWModule dataTableModule = new LVDataTableMWModule((IntPtr)(hMainWnd == "" ? 0 : Convert.ToInt32(hMainWnd)));
			dataTableModule.Initialize();
			LVDataTable dataTable = new LVDataTable(dataTableModule, uri, hMainWnd);
			dataTable.run();
		}

		public LVDataTableMWModule(IntPtr hParent)
			: base(hParent, new LVDataTableModuleSettings())
		{
		}

		public override int Initialize()
		{
			moduleForm = new LVDataTableModuleForm(mParentWindow);
			Controls.Add(moduleForm);
			return base.Initialize();
		}

		/// <summary>
		/// Starts the instrument's program (its assembly, e.g. LVGraph.exe) with the data table's
		/// factory address and window, then links to its factory, named after the instrument
		/// class, on port 9195. An instrument already linked is brought to the front.
		/// </summary>
		public override void StartInstrument(Type instrument)
		{
			if (instrument == null)
				return;
			lock (mKnownInstruments)
			{
				foreach (object objRef in mKnownInstruments[instrument.Name].RemoteObjects)
					if (objRef is IWindowsFormProxy)
					{
						((IWindowsFormProxy)objRef).Activate();
						return;
					}
				if (mRemotingInitializationInProgress)
					return;
				mRemotingInitializationInProgress = true;
			}
			Process.Start(instrument.Assembly.Location, "tcp://localhost:9185/LVDataTableFactory.rem " + ModuleForm.Handle.ToInt32().ToString());
			Thread link = new Thread(delegate()
			{
				// The program serves its factory once started: wait for its port (at most 30 s).
				for (int i = 0; i < 150 && !IsServed(9195); i++)
					Thread.Sleep(200);
				InitRemotingRelationship(new Type[] { typeof(IInstrument), typeof(IWindowsFormProxy), typeof(IGraphProxy) },
					instrument.Name, "tcp://localhost:9195/" + instrument.Name + "Factory.rem");
				AddRecordSettingsToGraph();
			});
			link.IsBackground = true;
			link.Start();
		}

		private static bool IsServed(int port)
		{
			try
			{
				using (TcpClient client = new TcpClient("localhost", port))
					return true;
			}
			catch (SocketException)
			{
				return false;
			}
		}
	}
}
