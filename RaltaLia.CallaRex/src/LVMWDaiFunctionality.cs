using RaltaLia.Acq;

namespace RaltaLia.CallaRex
{
    /// <summary>
    /// Class to manage starting and stopping of specific acquisition functionality. This kind of object
    /// will be instanciated through a factory to perform an 'atomic' acquisition
    /// tasks.
    /// </summary>
    public abstract class LVMWDaiFunctionality : LVFunctionality
    {
        #region ctor
        /// <overloads>Initializes a new instance of the <c>LVMWDaiFunctionality</c> class.</overloads>
        /// <summary>
        /// Initializes a new instance of the LVMWDaiFunctionality class.
        /// </summary>
        protected LVMWDaiFunctionality()
        {
        }
        #endregion

        #region Methods

        /// <summary>Initializes the functionality; returns false by default.</summary>
        public virtual bool Initialize()
        {
            // Start and Stop cast mController to Acq.LVMWDaiController. A functionality created
            // with any other controller type throws InvalidCastException when either is called.
            return false;
        }

        /// <summary>Starts the associated acquisition task.</summary>
        public override void Start()
        {
            ((Acq.LVMWDaiController) mController).StartAcquisition();
        }
        /// <summary>Stops the associated acquisition task.</summary>
        public override void Stop()
        {
            ((Acq.LVMWDaiController) mController).StopAcquisition();
        }
        #endregion
    }
}
