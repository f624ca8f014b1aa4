/*
 * Client for the business layer service on the local machine. The constructor builds a net.tcp
 * channel on the configured port, each operation forwards to that channel, and Dispose closes the
 * channel and the factory. A failing call goes to the handler and is then rethrown, so the caller
 * still sees the original exception. Instances are made only through CreateNPMBusinessLayerProxy.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.NPM.Common
{
    /// <summary>
    /// A channel to the NPM business layer on this machine (port: the "BusinessLayerPort" application
    /// setting, 17777 when not set). Each call reports a failure to the exception handler and then
    /// rethrows it.
    /// </summary>
    public sealed class NPMBusinessLayerProxy : INPMBusinessLayer, IDisposable
    {
        private const string AddressFormat = "net.tcp://127.0.0.1:{0}/orion/npm/businesslayer";
        private const string DefaultPort = "17777";

        private static readonly Log log = new Log();

        private readonly ChannelFactory<INPMBusinessLayer> factory;
        private readonly INPMBusinessLayer channel;
        private readonly HandleBusinessLayerException exceptionHandler;

        private NPMBusinessLayerProxy(HandleBusinessLayerException exceptionHandler)
        {
            string port = ConfigurationManager.AppSettings["BusinessLayerPort"] ?? DefaultPort;
            this.factory = new ChannelFactory<INPMBusinessLayer>(new NetTcpBinding(SecurityMode.None), string.Format(AddressFormat, port));
            this.channel = factory.CreateChannel();
            // A null handler is replaced by one that logs the failure at error level, so the
            // operations can call the handler without a null check.
            this.exceptionHandler = exceptionHandler ?? (ex => log.Error("Error occured when working with NPM business layer.", ex));
        }

        public static NPMBusinessLayerProxy CreateNPMBusinessLayerProxy(HandleBusinessLayerException exceptionHandler)
        {
            return new NPMBusinessLayerProxy(exceptionHandler);
        }

        public Interface GetNpmInterface(int interfaceId)
        {
            try
            {
                return channel.GetNpmInterface(interfaceId);
            }
            catch (Exception ex)
            {
                exceptionHandler(ex);
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }
        }

        public void UpdateInterface(Interface nodeInterface)
        {
            try
            {
                channel.UpdateInterface(nodeInterface);
            }
            catch (Exception ex)
            {
                exceptionHandler(ex);
                throw;
            }
        }

        public void EnergyWiseSetInterfacePowerLevel(string interfaceId, int powerLevel)
        {
            try
            {
                channel.EnergyWiseSetInterfacePowerLevel(interfaceId, powerLevel);
            }
            catch (Exception ex)
            {
                exceptionHandler(ex);
                throw;
            }
        }

        public void Dispose()
        {
            // Close can throw on a faulted channel. The catch then aborts both the channel and the
            // factory, so Dispose does not pass the close error on.
            try
            {
                ((ICommunicationObject)channel).Close();
                factory.Close();
            }
            catch (Exception)
            {
                ((ICommunicationObject)channel).Abort();
                factory.Abort();
            }
        }
    }
}
