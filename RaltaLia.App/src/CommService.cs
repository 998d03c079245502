namespace RaltaLia.App
{
    using System.ServiceModel;

    /// <summary>
    /// The net.tcp service the instrument programs call. One instance serves every program; each
    /// call is handed to the manager as an event carrying the caller's callback channel.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class CommService : ICommContract
    {
        public event InstrumentActivity NewInstrument;
        public event InstrumentActivity InstrumentLoaded;
        public event InstrumentActivity InstrumentClosing;
        public event InstrumentActivity InstrumentClosed;
        public event CommandActivity CommandReceived;

        /// <summary>
        /// The id is the one the NewInstrument handler writes back, -1 when it matched nothing.
        /// </summary>
        public int RegisterInstrument(string path)
        {
            InstrumentEventArgs e = new InstrumentEventArgs(-1, path, Callback);
            if (this.NewInstrument != null)
            {
                this.NewInstrument(e);
            }
            return e.ID;
        }

        void ICommContract.InstrumentLoaded(int id)
        {
            Raise(this.InstrumentLoaded, id);
        }

        void ICommContract.InstrumentClosing(int id)
        {
            Raise(this.InstrumentClosing, id);
        }

        void ICommContract.InstrumentClosed(int id)
        {
            Raise(this.InstrumentClosed, id);
        }

        public void SendCommand(int id, string commandID, object[] parameters)
        {
            if (this.CommandReceived != null)
            {
                this.CommandReceived(new CommandEventArgs(id, commandID, parameters));
            }
        }

        private static void Raise(InstrumentActivity handler, int id)
        {
            if (handler != null)
            {
                handler(new InstrumentEventArgs(id, "", Callback));
            }
        }

        private static ICommCallbackContract Callback
        {
            get { return OperationContext.Current.GetCallbackChannel<ICommCallbackContract>(); }
        }
    }
}
