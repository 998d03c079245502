using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments.LVDataTable
{
	/// <summary>
	/// Factory the data table serves (tcp://localhost:9185/LVDataTableFactory.rem): the data table
	/// itself and the proxy of its window.
	/// </summary>
	public sealed class LVDataTableFactory : MarshalByRefObject, IFactory
	{
		// Note: a constructor without parameter is needed by remoting.
		public LVDataTableFactory()
		{
			Trace.WriteLine("Instance of " + this.GetType().FullName);
		}

		public object CreateInstance(Type interfaceType, object[] args)
		{
			object oResult = null;
			switch (interfaceType.Name)
			{
				case "IInstrument":
				case "IDataTable":
					oResult = LVDataTable.GetApp();
					break;

				case "IWindowsFormProxy":
				case "IDataTableProxy":
				case "ISerializableProxy":
					Form frm = ((LVApp)LVDataTable.GetApp()).MainForm;
					if (frm != null)
						oResult = new LVDataTableFormProxy(frm);
					break;

				default:
					throw new Exception("The type " + interfaceType.FullName + " is not known to " + this.GetType().FullName);
			}
			return oResult;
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
			// Keeps the factory for as long as the data table runs.
			return null;
		}
	}
}
