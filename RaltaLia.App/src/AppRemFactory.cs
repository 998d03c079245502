namespace RaltaLia.App
{
    using System;
    using System.Collections;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Tcp;

    /// <summary>
    /// The remoting factory the instrument programs reach at tcp://localhost:port/objectUri. It
    /// opens its own TCP channel (named after the port, so two managers can live in one process)
    /// and publishes itself there until disposed.
    /// </summary>
    public class AppRemFactory : MarshalByRefObject, Acq.IRemFactory
    {
        private TcpChannel channel;

        public AppRemFactory(int port, string objectUri)
        {
            Hashtable props = new Hashtable();
            props["name"] = "FactoryChannel" + port.ToString();
            props["port"] = port;
            this.channel = new TcpChannel(props, null, null);
            ChannelServices.RegisterChannel(this.channel, false);
            RemotingServices.Marshal(this, objectUri);
        }

        /// <summary>
        /// The factory lives as long as the application, not for a lease.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Dispose()
        {
            RemotingServices.Disconnect(this);
            ChannelServices.UnregisterChannel(this.channel);
        }
    }
}
