/*
 * Answers remote requests from the data table by matching only the short interface name.
 * "IInstrument" returns the running graph. Both window interfaces return a new proxy around its
 * form, or null if it has no form. Every other member throws NotSupportedException.
 */
using System;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments.LVGraph
{
	/// <summary>
	/// Factory the graph serves: the graph itself and the proxy of its window.
	/// </summary>
	public sealed class LVGraphFactory : MarshalByRefObject, IFactory
	{
		public object CreateInstance(Type interfaceType, object[] args)
		{
			switch (interfaceType.Name)
			{
				case "IInstrument":
					return LVGraph.GetApp();
				case "IWindowsFormProxy":
				case "IGraphProxy":
					Form frm = ((LVApp)LVGraph.GetApp()).MainForm;
					// Each call wraps the same form in a new proxy; the cast requires the main
					// form to be an LVGraphForm.
					return frm != null ? new LVGraphFormProxy((LVGraphForm)frm) : null;
				default:
					throw new Exception("The type " + interfaceType.FullName + " is not known to " + this.GetType().FullName);
			}
		}

		public object GetInstanceOf(Type type)
		{
			throw new NotSupportedException();
		}

		public object CreateMultiInstance(Type interfaceType, int index, object[] args)
		{
			throw new NotSupportedException();
		}

		public object GetMultiInstanceOf(Type type, int index)
		{
			throw new NotSupportedException();
		}

		public int GetNbInstance(Type type)
		{
			throw new NotSupportedException();
		}

		public override object InitializeLifetimeService()
		{
			// A null lease keeps the remoted factory alive for the life of the process.
			return null;
		}
	}
}
