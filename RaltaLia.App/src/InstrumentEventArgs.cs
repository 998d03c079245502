namespace RaltaLia.App
{
    using System;

    /// <summary>
    /// Handler of an instrument's registration or change of state.
    /// </summary>
    public delegate void InstrumentActivity(InstrumentEventArgs e);

    /// <summary>
    /// Handler of a command sent up by an instrument.
    /// </summary>
    public delegate void CommandActivity(CommandEventArgs e);

    /// <summary>
    /// An instrument program that called in: its id (set by the manager on registration), its
    /// path and its callback channel.
    /// </summary>
    public class InstrumentEventArgs : EventArgs
    {
        private int id;
        private string path;
        private ICommCallbackContract callbackObj;

        public InstrumentEventArgs(int id, string path, ICommCallbackContract callbackObj)
        {
            this.id = id;
            this.path = path;
            this.callbackObj = callbackObj;
        }

        public int ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Path
        {
            get { return this.path; }
        }

        public ICommCallbackContract CallbackObj
        {
            get { return this.callbackObj; }
        }
    }

    /// <summary>
    /// A command sent up by an instrument, with its parameters (null when it has none).
    /// </summary>
    public class CommandEventArgs : EventArgs
    {
        private int instrumentID;
        private string commandID;
        private object[] parameters;

        public CommandEventArgs(int instrumentID, string commandID, object[] parameters)
        {
            this.instrumentID = instrumentID;
            this.commandID = commandID;
            this.parameters = parameters;
        }

        public int InstrumentID
        {
            get { return this.instrumentID; }
        }

        public string CommandID
        {
            get { return this.commandID; }
        }

        public object[] Parameters
        {
            get { return this.parameters; }
        }
    }
}
