using System;

namespace RaltaLia.AcqInterfaces
{
	/// <summary>
	/// Factory served by a program through .NET Remoting: it hands out the objects that other
	/// programs use, found by the interface or class they implement.
	/// </summary>
	public interface IFactory
	{
		/// <summary>Creates an object implementing interfaceType, built with args.</summary>
		object CreateInstance(Type interfaceType, object[] args);

		/// <summary>Returns the object already created for type, or null.</summary>
		object GetInstanceOf(Type type);

		/// <summary>Creates the index-th object implementing interfaceType.</summary>
		object CreateMultiInstance(Type interfaceType, int index, object[] args);

		/// <summary>Returns the index-th object created for type.</summary>
		object GetMultiInstanceOf(Type type, int index);

		/// <summary>Number of objects created for type.</summary>
		int GetNbInstance(Type type);
	}
}
