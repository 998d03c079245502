using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments.LVPowerMeter
{
    /// <summary>
    /// Summary description for LVPowerMeter.
    /// </summary>
    public class LVPowerMeter : LVInstrument, IInstrument, IRFPower, IChangeUnits
    {
        #region Public block

        #region Construction
		/// <summary>
		/// Registers the remoting channel and factory service first, then takes the main form from
		/// the module and hooks its Load and Closed events. powerMeterModule must not be null, and
		/// its ModuleForm must already exist.
		/// </summary>
		public LVPowerMeter(LVPowerMeterModule   powerMeterModule,
                                        string   uri,
                                        string   ahMainWnd)
            : base((IFactory)Activator.GetObject(typeof(IFactory), uri), // Creation of the factory object used to manipulate instrument objects from remote client
                                                                         // The Uri property of the factory object is modified to behave as expected with the remoting
                   ahMainWnd)    // The AppDomain Of the instrument is used to identify AppDomains
		{
            //
            // Make testrun ready for remoting usage
            //

            // IMPORTANT !!!
            // It has to be called before using any remoting inscance in the current AppDomain
            // It must be called only once per AppDomain
            LVPowerMeter.InitRemoteService(typeof(LVPowerMeter), 
                                                typeof(LVPowerMeterFactory)
                                                );
            mMainForm   = powerMeterModule.ModuleForm;
            module      = powerMeterModule;

            // powerMeterType is static, so this assignment is what lets GetApp find the instance.
            // GetApp has no type to look up until an instance has been constructed in this
            // AppDomain.
            powerMeterType = this.GetType();
			mSettings  = new LVPowerMeterAppSettings();

            // Closing the main form runs Dispose, which tears down the module and the base
            // instrument.
            mMainForm.Closed += new System.EventHandler( OnMainFormClosing );
            mMainForm.Load += new System.EventHandler(OnMainFormLoading);
		}

        #endregion

        #region Utility methods

        /// <summary>
        /// Closing is raised before anything is released, so listeners still see a live instrument
        /// and module. The module is disposed before the base.
        /// </summary>
        public override void Dispose()
        {
            if (Closing != null)
                Closing(new LVInstrumentEventArgs(this));

            // A freshly created delegate removes the earlier subscription because delegates
            // compare equal by target and method.
            mMainForm.Closed -= new System.EventHandler( OnMainFormClosing );
            mMainForm.Load -= new System.EventHandler(OnMainFormLoading);

            Module.Dispose();
            base.Dispose();

        }
        /// <summary>
        /// To obtain a reference to the application.
        /// </summary>
        public static LVPowerMeter GetApp()
        {
            // Throws InvalidCastException if the registered application is not an LVPowerMeter.
            return (LVPowerMeter)LVApp.GetApp(powerMeterType);
        }

        /// <summary>
        /// Gets a reference to the acq factory.
        /// </summary>
        public IFactory AcqFactory
        {
            get { return (IFactory)mAcqFactory;}
        }

        /// <summary>
        /// Gets a reference to the powerMeter module.
        /// </summary>
        public LVPowerMeterModule Module
        {
            get { return module;}
        }
        #endregion

        public event InstrumentClosingHandler       Closing;            // To be fired when communication used to monitor test run should be destroyed
        public event InstrumentLoadedHandler        Loaded;             // To be fired when instrument is onScreen and able to cope with some actions (Action Action)
        public event InstrumentSettingRFPowerHandler SettingRFPower;
        public event InstrumentModifyingHandler ChangeUnitsEvent;
        #region Event handling
        public void OnSettingsChanged(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// SetRFPower forwards inward to the module, while SendRFPower raises SettingRFPower
        /// outward to subscribers.
        /// </summary>
        public void SetRFPower(bool rfPower)
        {
            Module.SetRFPower(rfPower);
        }
        public void SendRFPower(bool rfPowerState)
        {
            if (SettingRFPower != null)
                SettingRFPower(new LVInstrumentEventArgs(this), rfPowerState);
        }

        public void ChangeUnits()
        {
            if (ChangeUnitsEvent != null)
                ChangeUnitsEvent(new LVInstrumentEventArgs(this));
        }

        /// <summary>
        /// Application.Run blocks the calling thread until mMainForm closes.
        /// </summary>
        public void run()
        {
            Application.Run(mMainForm);
        }

        #endregion

        #endregion

        #region Implementation block

        #region Private static methods

        private static void InitRemoteService(Type instrumentType,
                                                Type instrumentFactoryType
                                                )
        {
            // Example: for this class the name is
            // "RaltaLia.Instruments.LVPowerMeter.LVPowerMeter.Channel". ChannelServices refuses a
            // second channel with the same name in one AppDomain, which is why this runs only
            // once.
            string name = instrumentType.FullName + ".Channel";
            int port = 9125;

            //
            // Creation of a hashtable used to parametrize the channel
            //
            Hashtable sinkSettings = new Hashtable();
            sinkSettings["name"] = name;    // nom
            sinkSettings["port"] = port;    // numéro de port TCP à utiliser
            sinkSettings["rejectRemoteRequests"] = true;    // only accept requests from the local machine

            //
            // Create the additional serverSinkProvider with support for the TypeFilterLevel parameter
            //
            BinaryServerFormatterSinkProvider binaryProvider = new BinaryServerFormatterSinkProvider();
            binaryProvider.TypeFilterLevel = TypeFilterLevel.Full;

            //
            // Creation of an instance of the TCP channel with the parameters
            // previously created
            //
            TcpChannel tcpChannel = new TcpChannel(
                                        sinkSettings,
                                        new BinaryClientFormatterSinkProvider(),
                                        binaryProvider
                                        );
            ChannelServices.RegisterChannel(tcpChannel, false);

            //
            // LVPowerMeter controller type registration as well known service for remoting
            // 
            RemotingConfiguration.RegisterWellKnownServiceType( instrumentFactoryType, instrumentFactoryType.Name+".rem", WellKnownObjectMode.Singleton);
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Pumps messages for at most 10 x 100 ms (about one second) while waiting for a Loaded
        /// subscriber. If none arrives in that time, Loaded is not raised at all for this load.
        /// </summary>
        private void OnMainFormLoading(object sender, System.EventArgs e)
        {
            // Force to respond to a constraint imposed by nunit
            // It does not have to be stuck in this round trip
            // mark application until it is loaded
            // If we do not respect this constraint the nunit test runner failed
            
            for (int i = 0;Loaded == null && i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep ( 100 );
            }

            if (Loaded != null)
                Loaded( new LVInstrumentEventArgs(this));    // Launch Acqmonitor run is available
        }


        private void OnMainFormClosing( object sender, System.EventArgs e )
        {
            Dispose();
        }

        #endregion

        protected LVPowerMeterModule module;
        /// <summary>
        /// Static, so there is one value per AppDomain, and the most recently constructed instance
        /// sets it.
        /// </summary>
        protected static Type powerMeterType;  // Per domain

        #region Attributes

        protected LVPowerMeterAppSettings   appSettings;

        #endregion

        #endregion
    }
}
