namespace RaltaLia.App
{
    /// <summary>
    /// What the application shell asks of its instrument manager: push the language, restore the
    /// instruments' settings and close them.
    /// </summary>
    public interface IInstrumentMngr
    {
        /// <summary>
        /// Two-letter language the instruments show; setting it translates the running ones.
        /// </summary>
        string Language { get; set; }

        /// <summary>
        /// Asks every running instrument to restore its default settings.
        /// </summary>
        void RestoreInstrumentsSettings();

        /// <summary>
        /// Asks every running instrument to close.
        /// </summary>
        void CloseInstruments();
    }
}
