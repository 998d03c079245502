using System;
using System.Threading;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments.LVSWRMeter
{
    /// <summary>
    /// The SWR meter instrument: holds the module and its form, the acquisition factory of the
    /// main program, and serves its own factory on tcp://localhost:9135/LVSWRMeterFactory.rem.
    /// </summary>
    public class LVSWRMeter : LVInstrument, IInstrument, IChangeUnits
    {
        #region Public block

        #region Construction
        /// <summary>
        /// Creates the instrument on the module's form, linked to the factory at uri.
        /// </summary>
        public LVSWRMeter(LVSWRMeterModule swrMeterModule, string uri, string ahMainWnd)
            : base((IFactory)Activator.GetObject(typeof(IFactory), uri), ahMainWnd)
        {
            // Must run once per AppDomain, before any remoting object is used.
            InitRemoteService(typeof(LVSWRMeter), typeof(LVSWRMeterFactory), 9135);
            mMainForm = swrMeterModule.ModuleForm;
            module = swrMeterModule;

            swrMeterType = this.GetType();
            mSettings = new LVSWRMeterAppSettings();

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
        public static LVSWRMeter GetApp()
        {
            return (LVSWRMeter)LVApp.GetApp(swrMeterType);
        }

        /// <summary>
        /// Gets a reference to the acq factory.
        /// </summary>
        public IFactory AcqFactory
        {
            get { return (IFactory)mAcqFactory; }
        }

        /// <summary>
        /// Gets a reference to the SWR meter module.
        /// </summary>
        public LVSWRMeterModule Module
        {
            get { return module; }
        }
        #endregion

        public event InstrumentClosingHandler Closing;
        public event InstrumentLoadedHandler Loaded;
        public event InstrumentModifyingHandler ChangeUnitsEvent;

        #region Event handling
        public void ChangeUnits()
        {
            if (ChangeUnitsEvent != null)
                ChangeUnitsEvent(new LVInstrumentEventArgs(this));
        }

        public void run()
        {
            Application.Run(mMainForm);
        }
        #endregion

        #endregion

        #region Implementation block

        private void OnMainFormLoading(object sender, System.EventArgs e)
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

        private void OnMainFormClosing(object sender, System.EventArgs e)
        {
            Dispose();
        }

        protected LVSWRMeterModule module;
        protected static Type swrMeterType;  // Per domain

        #endregion
    }
}
