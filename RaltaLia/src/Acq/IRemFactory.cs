using System;

namespace RaltaLia.Acq
{
	/// <summary>
	/// Remoting factory that an application shell publishes for its instrument programs
	/// (tcp://localhost:port/FactoryChannel.rem). Disposing it withdraws the object and its channel.
	/// </summary>
	public interface IRemFactory : IDisposable
	{
	}
}
