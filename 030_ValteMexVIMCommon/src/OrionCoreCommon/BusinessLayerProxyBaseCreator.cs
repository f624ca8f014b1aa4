/*
 * GetChannel first tries a client endpoint configured under the given name, and when none exists
 * it builds a net.tcp binding aimed at the local business layer port. Connect ignores the
 * configuration and targets a given host and port. Both fill the URL template with the host as {0}
 * and the port as {1}. CreateBinding copies an optional binding configuration onto a new
 * NetTcpBinding.
 */
using System.ServiceModel;
using System.ServiceModel.Configuration;
using ValteMex.Logging;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Opens net.tcp channels to a business layer, either through the client endpoint named like the
    /// binding or to a given host and port.
    /// </summary>
    public class BusinessLayerProxyBaseCreator<TBusinessLayer> where TBusinessLayer : class
    {
        private static readonly Log log = new Log();

        public TBusinessLayer GetChannel(IBindingConfigurationElement bindingConfiguration, bool open, string defaultBindingName, string tcpChannelUrl)
        {
            ChannelFactory<TBusinessLayer> factory;
            try
            {
                // This constructor throws InvalidOperationException when the client configuration
                // has no endpoint of that name, which sends control to the local fallback below.
                factory = new ChannelFactory<TBusinessLayer>(defaultBindingName);
            }
            catch (System.InvalidOperationException)
            {
                log.DebugFormat("No client endpoint {0} is configured, the local business layer is used.", defaultBindingName);
                factory = new ChannelFactory<TBusinessLayer>(CreateBinding(bindingConfiguration),
                    new EndpointAddress(string.Format(tcpChannelUrl, "localhost", BusinessLayerPort)));
            }

            TBusinessLayer channel = factory.CreateChannel();
            // Only GetChannel lets the caller leave the channel unopened; Connect always opens it.
            if (open)
                ((IClientChannel)channel).Open();
            return channel;
        }

        public TBusinessLayer Connect(string host, string port, IBindingConfigurationElement bindingConfiguration, string defaultBindingName, string tcpChannelUrl)
        {
            var factory = new ChannelFactory<TBusinessLayer>(CreateBinding(bindingConfiguration),
                new EndpointAddress(string.Format(tcpChannelUrl, host, port)));
            TBusinessLayer channel = factory.CreateChannel();
            ((IClientChannel)channel).Open();
            return channel;
        }

        private const int BusinessLayerPort = 17777;

        private static NetTcpBinding CreateBinding(IBindingConfigurationElement bindingConfiguration)
        {
            var binding = new NetTcpBinding();
            if (bindingConfiguration != null)
                bindingConfiguration.ApplyConfiguration(binding);
            return binding;
        }
    }
}
