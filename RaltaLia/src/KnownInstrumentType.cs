using System;
using System.Collections;

namespace RaltaLia
{
	/// <summary>
	/// An instrument type a module knows, and the remote objects of its running instrument.
	/// </summary>
	public class KnownInstrumentType
	{
		private Type mInstrumentType;
		private ArrayList mRemoteObjects = new ArrayList();

		public KnownInstrumentType(Type paramInstrumentType)
		{
			mInstrumentType = paramInstrumentType;
		}

		/// <summary>
		/// Name of the instrument class ("LVGraph"); null when its assembly is absent.
		/// </summary>
		public string Name
		{
			get { return mInstrumentType == null ? null : mInstrumentType.Name; }
		}

		public ArrayList RemoteObjects
		{
			get { return mRemoteObjects; }
		}
	}

	/// <summary>
	/// Known instrument types of a module, by name.
	/// </summary>
	public class KnownInstrumentTypeCollection : IEnumerable
	{
		private ArrayList mTypes = new ArrayList();

		public void Add(KnownInstrumentType paramType)
		{
			mTypes.Add(paramType);
		}

		/// <summary>
		/// The type named paramName; null when the module does not know it.
		/// </summary>
		public KnownInstrumentType this[string paramName]
		{
			get
			{
				foreach (KnownInstrumentType aType in mTypes)
					if (aType.Name == paramName)
						return aType;
				return null;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return mTypes.GetEnumerator();
		}
	}
}
