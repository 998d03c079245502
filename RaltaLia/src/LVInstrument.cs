using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using RaltaLia.AcqInterfaces;

namespace RaltaLia
{
	/// <summary>
	/// Base of the instruments: a program started by another one, which passes the address of its
	/// acquisition factory and its main window.
	/// </summary>
	public abstract class LVInstrument : LVApp
	{
		/// <summary>
		/// Acquisition factory of the starting program (an IFactory proxy).
		/// </summary>
		protected object mAcqFactory;

		/// <summary>
		/// paramMainWnd is the starting program's main window handle as decimal text (empty or
		/// null when the instrument runs alone).
		/// </summary>
		protected LVInstrument(IFactory paramAcqFactory, string paramMainWnd)
		{
			mAcqFactory = paramAcqFactory;
			if (paramMainWnd != null && paramMainWnd != "")
				mWndParent = new IntPtr(Convert.ToInt32(paramMainWnd));
		}

		/// <summary>
		/// Serves the instrument's factory as "&lt;factory type name&gt;.rem" on paramPort, for
		/// requests of this machine only. Once per AppDomain, before any remoting use.
		/// </summary>
		protected static void InitRemoteService(Type paramInstrumentType, Type paramFactoryType, int paramPort)
		{
			Hashtable aSinkSettings = new Hashtable();
			aSinkSettings["name"] = paramInstrumentType.FullName + ".Channel";
			aSinkSettings["port"] = paramPort;
			aSinkSettings["rejectRemoteRequests"] = true;

			BinaryServerFormatterSinkProvider aServerProvider = new BinaryServerFormatterSinkProvider();
			aServerProvider.TypeFilterLevel = TypeFilterLevel.Full;

			ChannelServices.RegisterChannel(new TcpChannel(aSinkSettings, new BinaryClientFormatterSinkProvider(), aServerProvider), false);
			RemotingConfiguration.RegisterWellKnownServiceType(paramFactoryType, paramFactoryType.Name + ".rem", WellKnownObjectMode.Singleton);
		}
	}
}
