using System;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using RaltaLia;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments.LVSmithChart
{
	/// <summary>
	/// Summary description for LVSmithChart.
	/// </summary>
	public class LVSmithChart : LVInstrument, IInstrument
	{
		protected LVSmithChartModule module;
		protected static Type smithChartType;

		/// <summary>
		/// Activator.GetObject only builds a proxy for the factory at uri. No connection is made
		/// until one of its members is called.
		/// </summary>
		public LVSmithChart(LVSmithChartModule smithChartModule, string uri, string ahMainWnd)
			: base((IFactory) Activator.GetObject (typeof (IFactory), uri),	ahMainWnd)
		{
			// This registers the channel and the factory in this process. Running the constructor
			// a second time in the same process throws, because the channel name and port are
			// already registered.
			LVSmithChart.InitRemoteService (typeof (LVSmithChart), typeof (LVSmithChartFactory));
			
			mMainForm = smithChartModule.ModuleForm;
			module = smithChartModule;
			// GetApp looks the instance up by this type, so it depends on a constructor having run
			// first.
			smithChartType = this.GetType();

			// Create the settings
			mSettings = new LVSmithChartAppSettings ();

			mMainForm.Closed += new EventHandler (OnMainFormClosing);
			mMainForm.Load += new EventHandler(OnMainFormLoading);
		}

		public override void Dispose()
		{
			if (Closing != null)
				Closing (new LVInstrumentEventArgs (this));
			// A new delegate for the same method and target compares equal, so this removes the
			// handler added in the constructor.
			mMainForm.Closed -= new EventHandler (OnMainFormClosing);
			mMainForm.Load -= new EventHandler(OnMainFormLoading);
			module.Dispose();
			base.Dispose ();
		}

		public static LVSmithChart GetApp()
		{
			return (LVSmithChart) LVApp.GetApp(smithChartType);
		}

		/// <summary>
		/// To get the AcqFactory from another application.
		/// </summary>
		public RaltaLia.AcqInterfaces.IFactory AcqFactory
		{
			get
			{
				return (IFactory) mAcqFactory;
			}
		}
		/// <summary>
		/// To get the module in which the Smith chart was created
		/// </summary>
		public LVSmithChartModule Module
		{
			get 
			{
				return this.module;
			}
		}


		/// <summary>
		/// Events
		/// </summary>		
		public event InstrumentClosingHandler Closing;

		public event InstrumentLoadedHandler Loaded;


		/// <summary>
		/// Event when settings changed
		/// </summary>
		public void OnSettingsChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Starts the execution of the form and does not return until the form has closed.
		/// </summary>
		public void run()
		{
			Application.Run(this.mMainForm);
		}
		private static void InitRemoteService (Type instrumentType, Type instrumentFactoryType)
		{
			string channelName = instrumentType.FullName + ".Channel";
			int nPort = 9155;
			Hashtable serverProps = new Hashtable ();
			serverProps ["name"] = channelName;
			serverProps ["port"] = nPort;
			// Only connections from the local machine are accepted.
			serverProps ["rejectRemoteRequests"] = true;
			BinaryServerFormatterSinkProvider serverProvider = 
				new BinaryServerFormatterSinkProvider ();
			// Full is needed for calls that pass object references or delegates. The default Low
			// level rejects them.
			serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
			TcpChannel channel = new TcpChannel (serverProps,
				new BinaryClientFormatterSinkProvider (), 
				serverProvider);
			ChannelServices.RegisterChannel (channel, false);
			
			RemotingConfiguration.RegisterWellKnownServiceType
				(instrumentFactoryType, 			// The type of the instrument factory class
				instrumentFactoryType.Name + ".rem", // The factory URI		
				WellKnownObjectMode.Singleton);		// "Singleton" mode means same object is used for all calls
		}
		
		private void InitializeComponent()
		{
		}
		
		/// <summary>
		/// When the main form is loaded
		/// </summary>
		void OnMainFormLoading(object sender, EventArgs e)
		{
			//Wait until Loaded is set with Timeout
			for (int i = 0; (Loaded == null) && (i < 10); ++i)
			{
				// Pumps messages for at most about one second (10 x 100 ms) so a listener can
				// still attach to Loaded. If none does, Loaded is not raised.
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}
			if (null != Loaded)
				Loaded(new LVInstrumentEventArgs(this));
		}

		/// <summary>
		/// When the main form is closed
		/// </summary>
		void OnMainFormClosing(object sender, EventArgs e)
		{
			if (Closing != null)
				Closing (new LVInstrumentEventArgs (this));
			// Dispose also unhooks these handlers and disposes the module, which saves its
			// settings.
			this.Dispose();
		}
	}
}
