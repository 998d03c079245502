/*
 * Hosts the net.tcp endpoint that instrument programs call into, launches those programs and
 * tracks each one's state by id. Instruments are first added with AddInstrument. StartInstrument
 * then launches the executable, with the endpoint addresses on its command line, and marks it
 * Pending. When the program registers, service_NewInstrument matches it to a pending entry by
 * path, stores its callback channel and marks it Connected, and later loaded, closing and closed
 * calls update that state. The broadcast methods reach instruments through their stored callback
 * channels.
 */
namespace RaltaLia.App
{
#region using

    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.ServiceModel;
    using System.Diagnostics;
    using System.Net;
    using System.Net.Sockets;
    using RaltaLia.Settings;
    using System.ServiceModel.Channels;

#endregion

    public class InstrumentMngr : IInstrumentMngr, IDisposable
    {
        /// <summary>
        /// Shared by all instances and used only when FindAvailablePort's socket probe throws. Each
        /// such fallback adds 2 before returning.
        /// </summary>
        protected static int nextPort = 8000;
        /// <summary>
        /// Every port FindAvailablePort has handed out in this process, so a later call can draw
        /// again instead of repeating one.
        /// </summary>
        protected static List<int> returnedPorts = new List<int>();
        protected const string commName = "InstrumentChannel";
        /// <summary>
        /// Passed to launched programs on their command line and to TranslateInstrument. Setting
        /// Language pushes it to running instruments at once.
        /// </summary>
        protected string language = "en";
        /// <summary>
        /// These are defaults only: the four-argument constructor, which every other constructor
        /// reaches, replaces both ports and the addresses built from them.
        /// </summary>
        protected int wcfPort = 8000;
        protected int remPort = 8002;
        protected string commAddress = "net.tcp://localhost:8000/InstrumentChannel";
        protected string factoryAddress = "tcp://localhost:8002/FactoryChannel.rem";
        /// <summary>
        /// Passed as a decimal number to each launched program; it stays 0 until MainWinHandle is
        /// set.
        /// </summary>
        protected int mainWinHandle = 0;
        protected int mexPort = 8001;
        protected string mexAddress = "http://localhost:8001/InstrumentChannel/mex";
        protected const string factoryName = "FactoryChannel.rem";
        protected const string mexName = "InstrumentChannel/mex";
        /// <summary>
        /// Keyed by the id given to AddInstrument, and InstrumentInfo.Id holds the same value. The
        /// service handlers index this directly, so an id a program reports must already be
        /// present.
        /// </summary>
        protected Dictionary<int, InstrumentInfo> callbacks = new Dictionary<int, InstrumentInfo>();
        /// <summary>
        /// Passed to launched programs as "1" or "0".
        /// </summary>
        protected bool isAppStandAlone = false;
        protected ServiceHost host;
        protected CommService service;
        protected Acq.IRemFactory factory;
        
        /// <summary>
        /// Two separate FindAvailablePort calls choose the net.tcp port and the factory port. The
        /// returnedPorts check makes the second call draw again if it gets the first call's port.
        /// </summary>
        public InstrumentMngr()
            : this(FindAvailablePort(), FindAvailablePort())
        {
        }

        public InstrumentMngr(Boolean isStandAlone)
            : this(FindAvailablePort(), FindAvailablePort(), isStandAlone)
        {
        }
        
        public InstrumentMngr(Int32 instrumentPort, Int32 factoryPort)
            : this(instrumentPort, factoryPort, false)
        {
        }

        /// <summary>
        /// The handlers are attached before the host opens, so calls that arrive right after Open
        /// already reach this manager. The host wraps the existing CommService object, which its
        /// single-instance behavior allows.
        /// </summary>
        public InstrumentMngr(Int32 instrumentPort, Int32 factoryPort, Boolean isStandAlone)
        {
            this.isAppStandAlone = isStandAlone;
            this.wcfPort = instrumentPort;
            this.remPort = factoryPort;

            this.commAddress = "net.tcp://localhost:" + this.wcfPort.ToString() + "/" + commName;
            this.factoryAddress = "tcp://localhost:" + this.remPort.ToString() + "/" + factoryName;
            this.mexAddress = "http://localhost:" + this.mexPort.ToString() + "/" + mexName;

            this.service = new CommService();
            this.service.NewInstrument += new InstrumentActivity(this.service_NewInstrument);
            this.service.InstrumentLoaded += new InstrumentActivity(this.service_InstrumentLoaded);
            this.service.InstrumentClosing += new InstrumentActivity(this.service_InstrumentClosing);
            this.service.InstrumentClosed += new InstrumentActivity(this.service_InstrumentClosed);
            this.service.CommandReceived += new CommandActivity(this.service_CommandReceived);

            this.host = new ServiceHost(this.service);

            //NetTcpBinding.CloseTimeout to 00:00:05

            System.ServiceModel.Channels.Binding secureBinding = new NetTcpBinding();

            // Opening, sending and closing give up after 5 seconds, while a channel may wait up to
            // a day for its next incoming message, so an instrument can stay connected without
            // traffic.
            secureBinding.OpenTimeout = TimeSpan.FromSeconds(5);
            secureBinding.ReceiveTimeout = TimeSpan.FromDays(1);
            secureBinding.SendTimeout = TimeSpan.FromSeconds(5);
            secureBinding.CloseTimeout = TimeSpan.FromSeconds(5);

            host.AddServiceEndpoint(typeof(ICommContract), secureBinding, this.commAddress);

            // The remoting factory listens on remPort under factoryName; launched instruments
            // receive this address as their second argument.
            this.factory = new AppRemFactory(remPort, factoryName);

            this.host.Open();
        }

        /// <summary>
        /// An unknown id reports Closed, the same state a newly added instrument starts in.
        /// </summary>
        public InstrumentStatus GetInstrumentStatus(int instrumentId)
        {
            if (callbacks != null
                && callbacks.ContainsKey(instrumentId))
            {
                return callbacks[instrumentId].Status;

            }
            return InstrumentStatus.Closed;
        }

        /// <summary>
        /// Binds a socket to port 0 so the operating system picks a free port, reads that port and
        /// closes the socket. It draws again while the port is already in returnedPorts.
        /// </summary>
        public static Int32 FindAvailablePort()
        {
            try
            {
                IPEndPoint endPoint;
                Int32 returnValue = InstrumentMngr.nextPort;
                bool newPort = false;

                // There are at most 10 draws, and the loop stops at the first port not yet in
                // returnedPorts.
                for (int count = 0; !newPort && count < 10; count++)
                {
                    endPoint = new IPEndPoint(IPAddress.Any, 0);

                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                    {
                        socket.Bind(endPoint);
                        returnValue = ((IPEndPoint)socket.LocalEndPoint).Port;
                    }
                    
                    newPort = true;

                    for (int index = 0; index < InstrumentMngr.returnedPorts.Count; index++)
                    {
                        if (InstrumentMngr.returnedPorts[index] == returnValue)
                        {
                            newPort = false;
                        }
                    }
                }

                // The last drawn port is recorded and returned, whether or not it was new.
                InstrumentMngr.returnedPorts.Add(returnValue);
                
                return returnValue;
            }
            catch
            {
            }
            // Reached only when binding or the bookkeeping throws. With nextPort at 8000, the
            // first fallback returns 8002 and the next 8004; these ports are neither probed nor
            // recorded.
            InstrumentMngr.nextPort += 2;
            return InstrumentMngr.nextPort;
        }

        public Acq.IRemFactory Factory
        {
            get { return this.factory; }
        }

        #region Service Events

        /// <summary>
        /// Like the Closed and Loaded handlers below, this indexes callbacks by the id the program
        /// reports, so an unknown id throws KeyNotFoundException inside the service call. The
        /// stored channel is replaced by the caller's current one.
        /// </summary>
        protected void service_InstrumentClosing(InstrumentEventArgs e)
        {
            this.callbacks[e.ID].Status = InstrumentStatus.Closing;
            this.callbacks[e.ID].CallbackObj = e.CallbackObj;
        }

        protected virtual void service_InstrumentClosed(InstrumentEventArgs e)
        {
            this.callbacks[e.ID].Status = InstrumentStatus.Closed;
            this.callbacks[e.ID].CallbackObj = e.CallbackObj;
        }

        protected void service_InstrumentLoaded(InstrumentEventArgs e)
        {
            this.callbacks[e.ID].Status = InstrumentStatus.Loaded;
            this.callbacks[e.ID].CallbackObj = e.CallbackObj;
        }

        /// <summary>
        /// Takes the first Pending entry whose path contains the reported path and writes its id
        /// into e, which RegisterInstrument returns. It also stores the caller's channel. Example:
        /// an entry added with a full path to scope.exe matches a reported "scope.exe". An empty
        /// path or no pending match leaves e.ID at the -1 it came with.
        /// </summary>
        protected void service_NewInstrument(InstrumentEventArgs e)
        {
            foreach (InstrumentInfo info in this.callbacks.Values)
            {
                if (info.Status == InstrumentStatus.Pending)
                {
                    if (e.Path != "" && info.Path.Contains(e.Path))
                    {
                        e.ID = info.Id;
                        info.CallbackObj = e.CallbackObj;
                        info.Status = InstrumentStatus.Connected;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Forwards to the overridable CommandReceived; the base version ignores the command, so
        /// subclasses handle instrument commands by overriding it.
        /// </summary>
        private void service_CommandReceived(CommandEventArgs e)
        {
            this.CommandReceived(e);
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Runs on the service call that delivered the command, not on the UI thread.
        /// </summary>
        protected virtual void CommandReceived(CommandEventArgs e)
        {
        }

        public void Dispose()
        {
            // The host gets one second to close.
            this.host.Close(TimeSpan.FromSeconds(1));
            // The factory is disposed only after the host has closed.
            this.factory.Dispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Launches only an entry that is Closed and whose executable file exists; otherwise
        /// nothing changes. An id that was never added throws.
        /// </summary>
        public void StartInstrument(int instrumentId)
        {
            if (this.callbacks[instrumentId].Status == InstrumentStatus.Closed)
            {
                Process p = new Process();
                if (System.IO.File.Exists(this.callbacks[instrumentId].Path) == true)
                {
                    p.StartInfo.FileName = this.callbacks[instrumentId].Path;
                    p.StartInfo.Arguments = "\"" + this.commAddress + "\" \"" + this.factoryAddress + "\" " + this.language + " " + this.mainWinHandle.ToString() + " " + (this.isAppStandAlone ? "1" : "0");
                    p.Start();
                    // Pending is what lets service_NewInstrument match this entry when the
                    // launched program registers.
                    this.callbacks[instrumentId].Status = InstrumentStatus.Pending;
                }
            }
        }

        public InstrumentInfo this[int id]
        {
            get { return this.callbacks[id]; }
        }

        /// <summary>
        /// Covers entries that are Loaded, or Connected with a stored channel. Each is marked
        /// Closed before it is asked to close, and its channel is dropped so later broadcasts skip
        /// it.
        /// </summary>
        public void CloseInstruments()
        {
            foreach (InstrumentInfo info in this.callbacks.Values)
            {
                if ((info.Status == InstrumentStatus.Loaded)
                    || ((info.Status == InstrumentStatus.Connected)
                        && (info.CallbackObj != null)))
                {
                    info.Status = InstrumentStatus.Closed;
                    info.CallbackObj.CloseInstrument();
                    info.CallbackObj = null;
                }
            }
        }

        /// <summary>
        /// Sends the current language to entries that are Loaded, or Connected with a stored
        /// channel.
        /// </summary>
        public void TranslateInstruments()
        {
            foreach (InstrumentInfo info in this.callbacks.Values)
            {
                if ((info.Status == InstrumentStatus.Loaded)
                    || ((info.Status == InstrumentStatus.Connected)
                        && (info.CallbackObj != null)))
                {
                    info.CallbackObj.TranslateInstrument(this.language);
                }
            }
        }

        public void RestoreInstrumentsSettings()
        {
            foreach (InstrumentInfo info in this.callbacks.Values)
            {
                if ((info.Status == InstrumentStatus.Loaded)
                    || ((info.Status == InstrumentStatus.Connected)
                        && (info.CallbackObj != null)))
                {
                    info.CallbackObj.RestoreInstrumentSettings();
                }
            }
        }

        /// <summary>
        /// Scans every entry for the matching id. Nothing is sent unless that entry is Loaded or
        /// Connected and has a channel.
        /// </summary>
        public void SendCommandToInstrument(int instrumentID, string commandID)
        {
            foreach (InstrumentInfo info in this.callbacks.Values)
            {
                if ((info.Status == InstrumentStatus.Loaded)
                    || (info.Status == InstrumentStatus.Connected))
                {
                    if ((info.CallbackObj != null)
                        && (info.Id == instrumentID))
                    {
                        info.CallbackObj.ReceiveCommand(commandID);
                    }
                }
            }
        }

        public void SendCommandToInstrument(int instrumentID, string commandID, object[] parameters)
        {
            foreach (InstrumentInfo info in this.callbacks.Values)
            {
                if ((info.Status == InstrumentStatus.Loaded)
                    || (info.Status == InstrumentStatus.Connected))
                {
                    if ((info.CallbackObj != null)
                        && (info.Id == instrumentID))
                    {
                        info.CallbackObj.ReceiveCommandWithParams(commandID, parameters);
                    }
                }
            }
        }

        /// <summary>
        /// Sends to every entry that is Loaded or Connected and has a channel.
        /// </summary>
        public void SendCommandToInstruments(string commandID)
        {
            foreach (InstrumentInfo info in this.callbacks.Values)
            {
                if ((info.Status == InstrumentStatus.Loaded)
                    || (info.Status == InstrumentStatus.Connected))
                {
                    if (info.CallbackObj != null)
                    {
                        info.CallbackObj.ReceiveCommand(commandID);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Throws ArgumentException if the id is already present. A new entry starts Closed with no
        /// channel.
        /// </summary>
        public void AddInstrument(int id, string path)
        {
            this.callbacks.Add(id, new InstrumentInfo(id, path));
        }

        public int MainWinHandle
        {
            get { return this.mainWinHandle; }
            set { this.mainWinHandle = value; }
        }

        public string Language
        {
            get
            {
                return this.language;
            }
            // Translation goes out immediately, so changing the language reaches instruments that
            // are already running.
            set
            {
                this.language = value;
                this.TranslateInstruments();
            }
        }

        public bool IsAppStandAlone
        {
            get { return this.isAppStandAlone; }
            set { this.isAppStandAlone = value; }
        }

        public int WcfPort
        {
            get { return this.wcfPort; }
        }

        public int RemPort
        {
            get { return this.remPort; }
        }

        protected int MexPort
        {
            get { return this.mexPort; }
        }

        /// <summary>
        /// Lifecycle: Closed becomes Pending on launch, Connected on registration, then Loaded,
        /// Closing and finally Closed again.
        /// </summary>
        public enum InstrumentStatus
        {
            Pending,
            Connected,
            Loaded,
            Closing,
            Closed
        }

        /// <summary>
        /// Only code in this assembly can change the state, path, id or channel; outside callers
        /// get a read-only view.
        /// </summary>
        public class InstrumentInfo
        {
            ICommCallbackContract callbackObj;
            int id;
            InstrumentStatus status = InstrumentStatus.Closed;
            string path = "";

            internal InstrumentInfo(int id, string path)
            {
                this.id = id;
                this.path = path;
            }

            internal ICommCallbackContract CallbackObj
            {
                get { return this.callbackObj; }
                set { this.callbackObj = value; }
            }

            public InstrumentStatus Status
            {
                get { return this.status; }
                internal set { this.status = value; }
            }

            public string Path
            {
                get { return this.path; }
                internal set { this.path = value; }
            }

            public int Id
            {
                get { return this.id; }
                internal set { this.id = value; }
            }
        }
    }
}
