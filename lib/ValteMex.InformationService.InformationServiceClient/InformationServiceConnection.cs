/*
 * Opens a WCF channel to the information service at a net.tcp address when constructed and closes
 * it on Dispose. Commands reach the service through the internal Service channel.
 */
using System;
using System.ServiceModel;
using ValteMex.Logging;

namespace ValteMex.InformationService.InformationServiceClient
{
    /// <summary>
    /// One open channel to the information service at the given net.tcp address.
    /// </summary>
    public class InformationServiceConnection : IDisposable
    {
        private static readonly Log log = new Log();

        private readonly ChannelFactory<IInformationService> factory;

        public InformationServiceConnection(string address)
        {
            log.DebugFormat("Connecting to information service {0}", address);
            // Security is off and the receive limit is raised to int.MaxValue, so the binding's
            // default message size does not reject large query answers.
            factory = new ChannelFactory<IInformationService>(new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(address));
            Service = factory.CreateChannel();
        }

        internal IInformationService Service { get; private set; }

        public void Dispose()
        {
            // A graceful Close can throw on a faulted channel. The catch then logs at debug level
            // and aborts the factory, so disposing does not pass the close error on.
            try
            {
                ((IClientChannel)Service).Close();
                factory.Close();
            }
            catch (Exception ex)
            {
                log.Debug("Information service channel closed with error", ex);
                factory.Abort();
            }
        }
    }
}
