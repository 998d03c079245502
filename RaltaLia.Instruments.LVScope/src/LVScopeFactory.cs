using System;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments.LVScope
{
	/// <summary>
	/// Factory the main program reaches on tcp://localhost:9175/LVScopeFactory.rem: it gives the
	/// oscilloscope (IInstrument) and a proxy of its window (IWindowsFormProxy).
	/// </summary>
	public sealed class LVScopeFactory : MarshalByRefObject, IFactory
	{
		/// <summary>
		/// The instrument for "IInstrument", a new proxy of its window for "IWindowsFormProxy".
		/// </summary>
		public object CreateInstance(Type interfaceType, object[] args)
		{
			switch (interfaceType.Name)
			{
				case "IInstrument":
					return LVScope.GetApp();
				case "IWindowsFormProxy":
					Form form = LVScope.GetApp().MainForm;
					return (form != null) ? new LVScopeFormProxy(form) : null;
				default:
					throw new Exception("The type " + interfaceType.FullName + " is not known to " + GetType().FullName);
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
			return null;    // Never destroy the factory
		}
	}
}
