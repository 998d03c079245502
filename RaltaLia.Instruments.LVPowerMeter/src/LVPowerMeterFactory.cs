using System;
using System.Collections;
using System.Diagnostics;

using RaltaLia;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments.LVPowerMeter
{
    /// <summary>
    /// Factory intanciating PowerMeter type objects.
    /// </summary>
    public sealed class LVPowerMeterFactory : MarshalByRefObject, IFactory
    {
        #region Public block
        #region Construction

        #region Objects creation
        /// <summary>
        /// Constructor. Creates a new instance of PowerMeter factory.
        /// </summary>
        public LVPowerMeterFactory()
        {
            // Registered as a Singleton with an infinite lease (see InitializeLifetimeService), so
            // this trace is expected once per AppDomain.
            Trace.WriteLine("Création d'une instance de "+GetType().FullName);
        }

        /// <summary>
        /// Create a new instance of the given interface family.
        /// </summary>
        /// <param name="interfaceType">
        /// Type of the interface of the instance to create.
        /// </param>
        /// <param name="args">
        /// Array with the arguments to give to the constructor of the
        /// instance to create.
        /// </param>
        /// <returns>
        /// A new instance of the given type created with the given arguments.
        /// </returns>
        /// <exception cref="System.Exception">
        /// Thrown if the requested interface is not known.
        /// </exception>
        public object CreateInstance(Type interfaceType, object[] args)
        {
            // Matches on the short interface name only, so the namespace of interfaceType is not
            // checked.
            string typeString = interfaceType.Name;
            object ret = null;
            switch(typeString)
            {
                case "IInstrument":
                    // Returns the existing application instance rather than creating a new one;
                    // args is ignored here.
                    ret = (LVPowerMeter)LVApp.GetApp(typeof(LVPowerMeter));
                    break;
                // Each call builds a new proxy, and each proxy subscribes to the form's Closing
                // event. If MainForm is null, null is returned instead of an exception.
                case "IWindowsFormProxy":
                    System.Windows.Forms.Form form = LVPowerMeter.GetApp().MainForm;
                    if (form != null)
                        ret = new LVPowerMeterFormProxy(form);
                    break;
                // Any other interface name throws, and the message names both the requested type
                // and this factory.
                default:
                    throw new Exception(
                        "Le type "+interfaceType.FullName+" n'est pas connu de "
                        +GetType().FullName
                        );
            }
            // Return instance object.
            return ret;
        }

        /// <summary>
        /// Retrieve an already existing instance
        /// </summary>
        /// <param name="type">Type of instance to retrieve.</param>
        /// <exception cref="System.NotSupportedException"/>
        public object GetInstanceOf(Type type)
        {
            // Lookup of existing instances is not offered by this factory; callers must use
            // CreateInstance.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Creates a new instance with an index.
        /// </summary>
        /// <param name="interfaceType">
        /// Type of the interface of the instance to create.
        /// </param>
        /// <param name="index">Index assigned to that instance.</param>
        /// <param name="args">
        /// Array with the arguments to give to the constructor of the
        /// instance to create.
        /// </param>
        /// <exception cref="System.Exception"/>
        public object CreateMultiInstance(Type interfaceType, int index, object[] args)
        {
            // Normally should not be called
            throw new Exception("Not implemented");
        }
        /// <exception cref="System.Exception"/>
        public object GetMultiInstanceOf(Type type, int index)
        {
            // Multi-instance lookup is not offered; CreateMultiInstance throws the same way.
            throw new Exception("Not implemented");
        }

        /// <summary>
        /// Return the number of existing instance of a given type.
        /// </summary>
        /// <param name="type">Type instance searched.</param>
        /// <exception cref="System.NotSupportedException"/>
        public int GetNbInstance(Type type)
        {
            // Instance counting is not offered by this factory.
            throw new NotSupportedException();
        }
        #endregion
        
        #endregion

        #region Supported Methods
        /// <summary>
        /// By default, object created through remoting are destroyed if they do not accept
        /// any usage for a long time.
        /// Here we inform the .NET remoting to never destroyed these objects
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // A null lease means remoting never collects the factory; it lives as long as the
            // AppDomain.
            return null;    // Never destroy Factory object
        }
        #endregion
        #endregion

        #region Implementation block
        #region Declarations
        /// <summary>
        /// Table of objects known by the remote connection.
        /// </summary>
        private Hashtable mRemoteObjects = new Hashtable();
        #endregion
        #endregion
    }
}
