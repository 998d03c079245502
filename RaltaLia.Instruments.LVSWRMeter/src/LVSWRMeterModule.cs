using System;

using RaltaLia;
using RaltaLia.Acq;

namespace RaltaLia.Instruments.LVSWRMeter
{
    /// <summary>
    /// Module of the SWR meter: its settings (kept as "SWRMeter"), its form and the acquisition
    /// the program defines.
    /// </summary>
    public abstract class LVSWRMeterModule : LVModule, IInitializable
    {
        #region Public block
        protected LVSWRMeterModule(IntPtr hParent, LVSWRMeterSettings settings)
            : base()
        {
            mParentWindow = hParent;
            mSettings = settings;
            mSettings.Load(new LVXmlSettingsPersistor("SWRMeter"));
        }

        public override void Dispose()
        {
            mSettings.Save(new LVXmlSettingsPersistor("SWRMeter"));
            base.Dispose();
        }

        public virtual void OnSettingsChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Takes the current level as the reference of the ratio.
        /// </summary>
        public virtual void SetRefLevel()
        {
        }

        /// <summary>
        /// Asks the box for a new SWR filter output (called on each timer tick).
        /// </summary>
        public virtual void AskSWRFilterOut()
        {
        }

        public virtual int Initialize()
        {
            base.Controls.Add(new LVSWRMeterModuleForm(mParentWindow));
            InitializeAcq();
            return 0;
        }
        #endregion

        #region Implementation block
        protected override void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri)
        {
        }

        /// <summary>
        /// Called when acquisition data are received.
        /// </summary>
        protected virtual void UpdateData(LVAcqData[] aData)
        {
        }

        protected override void OnInstrumentClosing(LVInstrumentEventArgs e)
        {
        }

        protected override void OnInstrumentLoaded(LVInstrumentEventArgs e)
        {
        }

        protected abstract override void InitializeAcq();
        #endregion

        protected IntPtr mParentWindow;
    }
}
