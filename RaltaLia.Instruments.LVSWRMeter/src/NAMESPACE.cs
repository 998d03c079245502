/*
 * Declares an empty public class whose only member is a parameterless constructor.
 */
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Acq;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Instruments.LVSWRMeter.Resources.Translation;

namespace RaltaLia.Instruments.LVSWRMeter
{
    public class NAMESPACE
    {
        public NAMESPACE()
        {
        }
    }
}
