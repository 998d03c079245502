using System;
using System.Threading;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments.LVAmVoltmeter
{
	/// <summary>
	/// The ammeter/voltmeter instrument ("PIN Diode Bias"): runs the module's window and serves
	/// its factory to the main program at tcp://localhost:9165/LVAmVoltmeterFactory.rem.
	/// </summary>
	public class LVAmVoltmeter : LVInstrument, IInstrument
	{
		#region Public block

		#region Construction
		/// <summary>
		/// uri is the address of the main program's acquisition factory, ahMainWnd its main
		/// window handle as decimal text (empty when run alone).
		/// </summary>
		public LVAmVoltmeter(LVAmVoltmeterModule amVoltmeterModule, string uri, string ahMainWnd)
			: base((IFactory)Activator.GetObject(typeof(IFactory), uri), ahMainWnd)
		{
			// Once per AppDomain, before any remoting use.
			InitRemoteService(typeof(LVAmVoltmeter), typeof(LVAmVoltmeterFactory), 9165);
			mMainForm = amVoltmeterModule.ModuleForm;
			module = amVoltmeterModule;

			amVoltmeterType = this.GetType();
			mSettings = new LVAmVoltmeterAppSettings();

			mMainForm.Closed += new System.EventHandler(OnMainFormClosing);
			mMainForm.Load += new System.EventHandler(OnMainFormLoading);
		}
		#endregion

		#region Utility methods
		public override void Dispose()
		{
			if (Closing != null)
				Closing(new LVInstrumentEventArgs(this));

			mMainForm.Closed -= new System.EventHandler(OnMainFormClosing);
			mMainForm.Load -= new System.EventHandler(OnMainFormLoading);

			Module.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// To obtain a reference to the application.
		/// </summary>
		public static LVAmVoltmeter GetApp()
		{
			return (LVAmVoltmeter)LVApp.GetApp(amVoltmeterType);
		}

		/// <summary>
		/// Gets a reference to the acq factory.
		/// </summary>
		public IFactory AcqFactory
		{
			get { return (IFactory)mAcqFactory; }
		}

		/// <summary>
		/// Gets a reference to the ammeter/voltmeter module.
		/// </summary>
		public LVAmVoltmeterModule Module
		{
			get { return module; }
		}
		#endregion

		public event InstrumentClosingHandler Closing;
		public event InstrumentLoadedHandler Loaded;

		public void run()
		{
			Application.Run(mMainForm);
		}
		#endregion

		#region Implementation block
		#region Event handling
		private void OnMainFormLoading(object sender, System.EventArgs e)
		{
			// Gives the main program up to a second to subscribe before telling it the window is up.
			for (int i = 0; Loaded == null && i < 10; i++)
			{
				Application.DoEvents();
				Thread.Sleep(100);
			}

			if (Loaded != null)
				Loaded(new LVInstrumentEventArgs(this));
		}

		private void OnMainFormClosing(object sender, System.EventArgs e)
		{
			Dispose();
		}
		#endregion

		protected LVAmVoltmeterModule module;
		protected static Type amVoltmeterType;	// Per domain
		#endregion
	}
}
