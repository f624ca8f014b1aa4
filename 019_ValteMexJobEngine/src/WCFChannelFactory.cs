using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using ValteMex.JobEngine.ServiceModel;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Opens client channels with the client bindings named in the configuration: named pipes
    /// locally, net.tcp with Windows credentials, or net.tcp over SSL with user name credentials on
    /// the "/ssl" endpoint.
    /// </summary>
    internal class WCFChannelFactory<T> : IWCFChannelFactory<T> where T : class
    {
        public T CreateOpenedChannel(Uri uri, MessageCredentialType credentialType)
        {
            if (uri == null) throw new ArgumentNullException("uri");

            Binding binding;
            EndpointAddress address;
            switch (uri.Scheme)
            {
                case "net.pipe":
                    binding = new NetNamedPipeBinding("NamedPipeClientBinding");
                    address = new EndpointAddress(uri);
                    break;
                case "net.tcp":
                    if (credentialType == MessageCredentialType.UserName)
                    {
                        binding = new NetTcpBinding("SslClientBinding");
                        address = new EndpointAddress(new Uri(string.Format("{0}/ssl", uri)));
                    }
                    else
                    {
                        binding = new NetTcpBinding("WindowsClientOverTcp");
                        address = new EndpointAddress(uri);
                    }
                    break;
                default:
                    throw new InvalidOperationException(string.Format("Unsupported uri scheme: {0}", uri.Scheme));
            }

            var factory = new ChannelFactory<T>(binding, address);
            T channel = factory.CreateChannel();
            ((ICommunicationObject)channel).Open();
            return channel;
        }

        /// <summary>
        /// Closes the channel, or aborts it when it has faulted or Close fails.
        /// </summary>
        public static void SafeCloseProxy(T proxy)
        {
            var communicationObject = proxy as ICommunicationObject;
            if (communicationObject == null)
                return;

            try
            {
                if (communicationObject.State == CommunicationState.Faulted)
                    communicationObject.Abort();
                else
                    communicationObject.Close();
            }
            catch (Exception)
            {
                communicationObject.Abort();
            }
        }
    }
}
