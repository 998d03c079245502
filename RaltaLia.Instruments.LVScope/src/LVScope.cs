using System;
using System.Runtime.Remoting.Channels;
using System.Threading;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments.LVScope
{
	/// <summary>
	/// The oscilloscope instrument: holds the module and its form, the acquisition factory of the
	/// main program, and serves its own factory on tcp://localhost:9175/LVScopeFactory.rem.
	/// </summary>
	public class LVScope : LVInstrument, IInstrument
	{
		private const int FACTORY_PORT = 9175;

		protected LVScopeModule module;

		#region Construction
		/// <summary>
		/// Creates the instrument on the module's form, linked to the acquisition factory at uri.
		/// </summary>
		public LVScope(LVScopeModule scopeModule, string uri, string ahMainWnd)
			: base((IFactory)Activator.GetObject(typeof(IFactory), uri), ahMainWnd)
		{
			// Once per process: the channel only answers this machine.
			if (ChannelServices.GetChannel(typeof(LVScope).FullName + ".Channel") == null)
				InitRemoteService(typeof(LVScope), typeof(LVScopeFactory), FACTORY_PORT);
			module = scopeModule;
			mMainForm = scopeModule.ModuleForm;
			mSettings = new LVScopeAppSettings();

			mMainForm.Closed += new EventHandler(OnMainFormClosing);
			mMainForm.Load += new EventHandler(OnMainFormLoading);
		}
		#endregion

		public event InstrumentClosingHandler Closing;
		public event InstrumentLoadedHandler Loaded;

		#region Properties
		/// <summary>
		/// The running oscilloscope, or null before it is created.
		/// </summary>
		public static new LVScope GetApp()
		{
			return (LVScope)LVApp.GetApp(typeof(LVScope));
		}

		/// <summary>
		/// Acquisition factory of the main program.
		/// </summary>
		public IFactory AcqFactory
		{
			get { return (IFactory)mAcqFactory; }
		}

		/// <summary>
		/// The oscilloscope module.
		/// </summary>
		public LVScopeModule Module
		{
			get { return module; }
		}
		#endregion

		#region Methods
		public void run()
		{
			Application.Run(mMainForm);
		}

		public override void Dispose()
		{
			if (Closing != null)
				Closing(new LVInstrumentEventArgs(this));
			mMainForm.Closed -= new EventHandler(OnMainFormClosing);
			mMainForm.Load -= new EventHandler(OnMainFormLoading);
			module.Dispose();
			base.Dispose();
		}

		private void OnMainFormLoading(object sender, EventArgs e)
		{
			// Gives the main program up to 1 s to subscribe before Loaded is raised.
			for (int i = 0; Loaded == null && i < 10; i++)
			{
				Application.DoEvents();
				Thread.Sleep(100);
			}
			if (Loaded != null)
				Loaded(new LVInstrumentEventArgs(this));
		}

		private void OnMainFormClosing(object sender, EventArgs e)
		{
			Dispose();
		}
		#endregion
	}
}
