/*
 * Abstract base for power meter modules. It loads its settings through an LVXmlSettingsPersistor
 * named "PowerMeter" when built and saves them through another on Dispose. Initialize adds the
 * module form and then calls the subclass's InitializeAcq. Subclasses must also supply
 * StartInstrument and may override the empty hooks.
 */
using System;

using RaltaLia;
using RaltaLia.Acq;

namespace RaltaLia.Instruments.LVPowerMeter
{
    /// <summary>
    /// Summary description for LVPowerMeterModule.
    /// </summary>
    public abstract class LVPowerMeterModule : LVModule, IInitializable
    {
        #region Public block
        public LVPowerMeterModule(IntPtr hParent, LVPowerMeterSettings settings)  
            : base()
        {
            mParentWindow = hParent;
            mSettings = settings;
            // mSettings is assigned first because Load runs on it; Dispose saves under the same
            // name, so change both together.
            mSettings.Load(new LVXmlSettingsPersistor("PowerMeter")); 
        }

        public override void Dispose()
        {
            mSettings.Save(new LVXmlSettingsPersistor("PowerMeter"));
            base.Dispose();
        }

        public virtual void OnSettingsChanged(object sender, System.EventArgs e)
        {
        }

        public virtual int Initialize()
        {
            // The form is added before InitializeAcq runs, so acquisition setup in a subclass can
            // find it in Controls; the method always returns 0.
            base.Controls.Add(new LVPowerMeterModuleForm(mParentWindow));
            InitializeAcq();
            return 0;
        }

        #region Access Methods
        public abstract override void StartInstrument(Type instrument);
        #endregion
        #endregion

        #region Implementation block
        /// <summary>
        /// The empty override means the base version never runs for modules that do not override it
        /// again.
        /// </summary>
        protected override void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri)
        {
        }

        public virtual void SetRFPower(bool rfPower)
        {
        }

        #region Event handling

        /// <summary>
        /// Called when acquisition data are received.
        /// </summary>
        /// <param name="aData">Array of LVAcqData containing the information about
        /// data.</param>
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

        #endregion
        protected IntPtr            mParentWindow;
    }
}
