/*
 * Starts the graph as its own process. It sets the language, takes the data table's factory
 * address and the parent window handle from the arguments, builds the window and runs its message
 * loop. It also registers its own factory so the data table can reach it. It raises Loaded once
 * the window loads, and Closing once the window closes. The static graphType lets the factory find
 * the running instance through GetApp without holding a reference to it.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.AcqInterfaces;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.LVGraph
{
	/// <summary>
	/// The graph instrument: a window that draws the columns the data table sends it (IGraphProxy).
	/// Started by the data table with its factory address and window; serves its own factory on
	/// tcp://localhost:9195/LVGraphFactory.rem.
	/// </summary>
	public class LVGraph : LVInstrument, IInstrument
	{
		protected static Type graphType;

		[STAThread]
		static void Main(string[] args)
		{
			LVLanguage.InitializeResourceManager();
			if (LVApp.getLanguageFromFile("CALLAREX") != null)
				LVLanguage.SetLanguage(LVApp.getLanguageFromFile("CALLAREX"));
			// The defaults apply unless both arguments are present; a single argument is ignored.
			string uri = args.Length >= 2 ? args[0] : "tcp://localhost:9185/LVDataTableFactory.rem";
			string hMainWnd = args.Length >= 2 ? args[1] : "";
			// An empty handle becomes a zero handle; any other text must be a decimal integer, or
			// Convert.ToInt32 throws.
			LVGraph graph = new LVGraph(new LVGraphForm((IntPtr)(hMainWnd == "" ? 0 : Convert.ToInt32(hMainWnd))), uri, hMainWnd);
			graph.run();
		}

		public LVGraph(Form graphForm, string uri, string ahMainWnd)
			: base((IFactory)Activator.GetObject(typeof(IFactory), uri), ahMainWnd)
		{
			InitRemoteService(typeof(LVGraph), typeof(LVGraphFactory), 9195);
			mMainForm = graphForm;
			// It is static because GetApp, which the factory calls without an instance, needs it
			// to find this object.
			graphType = this.GetType();
			mMainForm.Closed += new EventHandler(OnMainFormClosing);
			mMainForm.Load += new EventHandler(OnMainFormLoading);
		}

		public static LVGraph GetApp()
		{
			return (LVGraph)LVApp.GetApp(graphType);
		}

		public event InstrumentClosingHandler Closing;
		public event InstrumentLoadedHandler Loaded;

		public void run()
		{
			Application.Run(mMainForm);
		}

		private void OnMainFormLoading(object sender, EventArgs e)
		{
			// It waits up to 10 × 100 ms = 1 s for a subscriber and keeps pumping window messages
			// while it waits; with no subscriber after that, Loaded is not raised.
			for (int i = 0; (Loaded == null) && (i < 10); ++i)
			{
				Application.DoEvents();
				Thread.Sleep(100);
			}
			if (Loaded != null)
				Loaded(new LVInstrumentEventArgs(this));
		}

		private void OnMainFormClosing(object sender, EventArgs e)
		{
			try
			{
				if (Closing != null)
					Closing(new LVInstrumentEventArgs(this));
			}
			catch (Exception ex)
			{
				// The data table may be gone already.
				System.Diagnostics.Trace.WriteLine("LVGraph : " + ex.Message);
			}
			// The handlers are detached before Dispose so the closed form keeps no reference back
			// to this instance.
			mMainForm.Closed -= new EventHandler(OnMainFormClosing);
			mMainForm.Load -= new EventHandler(OnMainFormLoading);
			Dispose();
		}
	}
}
