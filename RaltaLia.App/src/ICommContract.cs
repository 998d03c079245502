namespace RaltaLia.App
{
    using System.ServiceModel;

    /// <summary>
    /// What an instrument program calls on the application over net.tcp. The program first
    /// registers with its executable path and keeps the id it gets back for every later call.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(ICommCallbackContract), SessionMode = SessionMode.Required)]
    public interface ICommContract
    {
        /// <summary>
        /// Registers the calling program; returns its instrument id, or -1 when no started
        /// instrument has this path.
        /// </summary>
        [OperationContract]
        int RegisterInstrument(string path);

        /// <summary>
        /// The instrument has loaded and is ready for commands.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void InstrumentLoaded(int id);

        /// <summary>
        /// The instrument is closing.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void InstrumentClosing(int id);

        /// <summary>
        /// The instrument has closed.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void InstrumentClosed(int id);

        /// <summary>
        /// Sends a command (with its parameters, or null) up to the application.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SendCommand(int id, string commandID, object[] parameters);
    }
}
