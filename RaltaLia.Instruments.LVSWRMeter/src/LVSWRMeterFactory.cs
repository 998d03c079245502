using System;

using RaltaLia;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments.LVSWRMeter
{
    /// <summary>
    /// Factory the main program reaches over remoting for the SWR meter and its window.
    /// </summary>
    public sealed class LVSWRMeterFactory : MarshalByRefObject, IFactory
    {
        /// <summary>
        /// "IInstrument" gives the instrument, "IWindowsFormProxy" a proxy of its window (also an
        /// IDataInstrumentProxy).
        /// </summary>
        /// <exception cref="System.Exception">Thrown if the requested interface is not known.</exception>
        public object CreateInstance(Type interfaceType, object[] args)
        {
            switch (interfaceType.Name)
            {
                case "IInstrument":
                    return LVSWRMeter.GetApp();
                case "IWindowsFormProxy":
                    System.Windows.Forms.Form form = LVSWRMeter.GetApp().MainForm;
                    return (form != null) ? new LVSWRMeterFormProxy(form) : null;
                default:
                    throw new Exception("The type " + interfaceType.FullName + " is not known to " + GetType().FullName);
            }
        }

        /// <exception cref="System.NotSupportedException"/>
        public object GetInstanceOf(Type type)
        {
            throw new NotSupportedException();
        }

        /// <exception cref="System.NotSupportedException"/>
        public object CreateMultiInstance(Type interfaceType, int index, object[] args)
        {
            throw new NotSupportedException();
        }

        /// <exception cref="System.NotSupportedException"/>
        public object GetMultiInstanceOf(Type type, int index)
        {
            throw new NotSupportedException();
        }

        /// <exception cref="System.NotSupportedException"/>
        public int GetNbInstance(Type type)
        {
            throw new NotSupportedException();
        }

        public override object InitializeLifetimeService()
        {
            return null;    // Never destroy the factory
        }
    }
}
