/*
 * Serves remote callers who ask for an object by interface name. An IInstrument request returns
 * the running LVSmithChart application object, and an IWindowsFormProxy request wraps that
 * application's main form in a new LVSmithChartFormProxy. Any other name throws, as do the lookup
 * and multi-instance members. Returning null from InitializeLifetimeService keeps the remoted
 * factory from expiring.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using RaltaLia;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments.LVSmithChart
{
	/// <summary>
	/// LVSmithChart factory
	/// </summary>
	public sealed class LVSmithChartFactory : MarshalByRefObject, IFactory
	{
		private Hashtable mRemoteObjects = new Hashtable ();

		// Note: A constructor withtout parameter is NEEDED !

		public LVSmithChartFactory ()
		{
			Trace.WriteLine ("Création d'une instance de " + this.GetType().FullName);
		}

		/// <summary>
		/// Matching uses the interface's short Name, so any interface called IInstrument or
		/// IWindowsFormProxy matches, whatever its namespace.
		/// </summary>
		public object CreateInstance(Type interfaceType, object[] args)
		{
			string strType = interfaceType.Name;
			object oResult = null;
			switch (strType)
			{
				case "IInstrument":
					oResult = (LVSmithChart) LVApp.GetApp(typeof(LVSmithChart));
					break;

				case "IWindowsFormProxy":
					// When the application has no main form yet, oResult stays null and the caller
					// gets null.
					Form frm = ((LVApp)LVSmithChart.GetApp()).MainForm;
					if (frm != null)
						oResult = new LVSmithChartFormProxy (frm);
					break;

				default:
					throw new Exception ("Le type " + interfaceType.FullName + " n'est pas connu de " + this.GetType().FullName);
			}
			return (oResult);
		}

		public object GetInstanceOf(Type type)
		{
			throw new NotSupportedException();	
		}	

		public object CreateMultiInstance(Type interfaceType, int index, object[] args)
		{
			throw new Exception ("Not implemented");
		}

		public object GetMultiInstanceOf (Type type, int index)
		{
			throw new Exception ("Not implemented");
		}

		public int GetNbInstance (Type type)
		{
			throw new NotSupportedException();	
		}

		public override object InitializeLifetimeService()
		{
			// avoids the object to be killed after 5 Minutes
			return null;
		}
	}
}
