namespace RaltaLia.App
{
    using System.ServiceModel;

    /// <summary>
    /// What the application calls back on a registered instrument program. All calls are one-way,
    /// so the application never waits on an instrument.
    /// </summary>
    public interface ICommCallbackContract
    {
        [OperationContract(IsOneWay = true)]
        void CloseInstrument();

        [OperationContract(IsOneWay = true)]
        void TranslateInstrument(string language);

        [OperationContract(IsOneWay = true)]
        void RestoreInstrumentSettings();

        [OperationContract(IsOneWay = true)]
        void ReceiveCommand(string commandID);

        [OperationContract(IsOneWay = true)]
        void ReceiveCommandWithParams(string commandID, object[] parameters);
    }
}
