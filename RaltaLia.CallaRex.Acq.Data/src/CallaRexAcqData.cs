/*
 * Declares numbered I/O channel identifiers and an acquisition data type built on LVAcqData, whose
 * constructor starts it as an unknown data type.
 */
using RaltaLia.Acq;

namespace RaltaLia.CallaRex.Acq.Data
{
    /// <summary>
    /// Each member has an explicit value, so a cast to int stays fixed even if members are
    /// reordered.
    /// </summary>
    public enum CallaRexIO
    {
        Power   = 0,
        Voltage = 1,
        SWR     = 2,
        Current = 3,
        SetCtrlReg  = 4,
        SetADC1     = 5,
        SetADC2     = 6,
        SetADC3     = 7,
        SetADC4     = 8
    };

    public class CallaRexAcqData : LVAcqData
    {
        /// <summary>
        /// Every instance starts with LVAcqDataType.Unknown passed to the base.
        /// </summary>
        public CallaRexAcqData() : base(LVAcqDataType.Unknown, 0)
        {
        }

        /// <summary>
        /// CallaRex's destructor
        /// </summary>
        ~CallaRexAcqData()
        {
        }

        public override object Clone()
        {
            return null;
        }

        public void Current()
        {
        }

        public void Power()
        {
        }

        public void SWR()
        {
        }

        public void Voltage()
        {
        }
    }
}
