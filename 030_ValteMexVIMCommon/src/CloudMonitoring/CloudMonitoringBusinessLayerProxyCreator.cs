/*
 * Builds non-pooled proxies for the cloud monitoring business layer, each wrapping one WCF channel
 * that is connected at creation time. The abstract base fixes the binding name and the net.tcp
 * address template, which the pooled creator shares, and leaves every Create overload to
 * subclasses. In the concrete creator, the overloads without an engine end in one that asks the
 * shared base creator for a channel. The engine overloads look up that engine's host and port,
 * connect there, and on failure either fall back to the engine-free overload or rethrow.
 * CreatePrimary resolves the primary engine first and then takes the engine path with fallback on.
 */
using System;
using System.ServiceModel.Configuration;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.DALs;
using ValteMex.VIM.Common.EngineSockets;

namespace ValteMex.VIM.Common.CloudMonitoring
{
    internal abstract class CloudMonitoringBusinessLayerProxyBaseCreator : IBusinessLayerProxyCreator<IVirtualizationCloudMonitoringBusinessLayer>
    {
        #region IBusinessLayerProxyCreator<IVirtualizationCloudMonitoringBusinessLayer> Members

        public string DefaultBindingName
        {
            get { return "VIM.NetTcpBinding.ToVirtualizationCloudMonitoringBusinessLayer"; }
        }

        public string TcpChannelUrl
        {
            // The {0} and {1} placeholders receive the host and port. The template is passed
            // together with the binding name to the base creator.
            get { return "net.tcp://{0}:{1}/orion/vim/cloudmonitoringbusinesslayer"; }
        }

        public abstract IVirtualizationCloudMonitoringBusinessLayer Create();

        public abstract IVirtualizationCloudMonitoringBusinessLayer Create(HandleBusinessLayerException exceptionHandler);

        public abstract IVirtualizationCloudMonitoringBusinessLayer Create(HandleBusinessLayerException exceptionHandler, IBindingConfigurationElement bindingConfiguration);

        public abstract IVirtualizationCloudMonitoringBusinessLayer Create(HandleBusinessLayerException exceptionHandler, int engineId);

        public abstract IVirtualizationCloudMonitoringBusinessLayer Create(HandleBusinessLayerException exceptionHandler, int engineId, bool fallbackToAny, IBindingConfigurationElement bindingConfiguration = null);

        public abstract IVirtualizationCloudMonitoringBusinessLayer CreatePrimary(HandleBusinessLayerException exceptionHandler);

        public abstract IVirtualizationCloudMonitoringBusinessLayer CreatePrimary(HandleBusinessLayerException exceptionHandler, IBindingConfigurationElement bindingConfiguration);

        #endregion
    }

    internal class CloudMonitoringBusinessLayerProxyCreator : CloudMonitoringBusinessLayerProxyBaseCreator
    {
        private static readonly Log Log = new Log();

        /// <summary>
        /// Static, so every instance of this class shares one base creator.
        /// </summary>
        private static readonly BusinessLayerProxyBaseCreator<IVirtualizationCloudMonitoringBusinessLayer> Creator =
            new BusinessLayerProxyBaseCreator<IVirtualizationCloudMonitoringBusinessLayer>();

        /// <summary>
        /// Resolves an engine ID to the host and port of that engine's socket.
        /// </summary>
        private readonly IEngineSocketsDal _engineSocketsDal;

        #region .ctor

        public CloudMonitoringBusinessLayerProxyCreator(IEngineSocketsDal engineSocketsDal)
        {
            if (engineSocketsDal == null)
            {
                throw new ArgumentNullException("engineSocketsDal");
            }

            _engineSocketsDal = engineSocketsDal;
        }

        #endregion

        #region IVirtualizationBusinessLayerCreator_52 Members

        public override IVirtualizationCloudMonitoringBusinessLayer Create()
        {
            return Create(null);
        }

        public override IVirtualizationCloudMonitoringBusinessLayer Create(HandleBusinessLayerException exceptionHandler)
        {
            // The cast selects the binding-configuration overload, which does not look up an
            // engine.
            return Create(exceptionHandler, (IBindingConfigurationElement)null);
        }

        public override IVirtualizationCloudMonitoringBusinessLayer Create(HandleBusinessLayerException exceptionHandler, int engineId)
        {
            // fallbackToAny defaults to true here. A failed connection to the engine therefore
            // still returns a proxy from the engine-free path.
            return Create(exceptionHandler, engineId, true, null);
        }

        public override IVirtualizationCloudMonitoringBusinessLayer CreatePrimary(HandleBusinessLayerException exceptionHandler)
        {
            return CreatePrimary(exceptionHandler, null);
        }

        public override IVirtualizationCloudMonitoringBusinessLayer CreatePrimary(HandleBusinessLayerException exceptionHandler, IBindingConfigurationElement bindingConfiguration)
        {
            // The primary engine's ID comes from EngineDAL. Fallback stays on, so an unreachable
            // primary engine falls back to the engine-free path.
            return Create(exceptionHandler, EngineDAL.GetPrimaryEngineId(), true, bindingConfiguration);
        }

        public override IVirtualizationCloudMonitoringBusinessLayer Create(HandleBusinessLayerException exceptionHandler, IBindingConfigurationElement bindingConfiguration)
        {
            // The proxy's non-pooled constructor requires this channel to be in the Opened state
            // and throws ArgumentException otherwise.
            IVirtualizationCloudMonitoringBusinessLayer channel = Creator.GetChannel(bindingConfiguration, true, DefaultBindingName, TcpChannelUrl);

            return new VirtualizationCloudMonitoringBusinessLayerProxy(channel, exceptionHandler);
        }

        public override IVirtualizationCloudMonitoringBusinessLayer Create(HandleBusinessLayerException exceptionHandler, int engineId, bool fallbackToAny, IBindingConfigurationElement bindingConfiguration = null)
        {
            Log.Debug("Start creating business layer specific engine ID");
            try
            {
                EngineSockets.EngineSocket engineSocket = _engineSocketsDal.GetEngineSocket(engineId);
                // A failure in the socket lookup, in the connect or in the proxy constructor below
                // is caught by the catch block.
                IVirtualizationCloudMonitoringBusinessLayer channel = Creator.Connect(engineSocket.Host, engineSocket.Port, bindingConfiguration, DefaultBindingName, TcpChannelUrl);

                return new VirtualizationCloudMonitoringBusinessLayerProxy(channel, exceptionHandler);
            }
            catch
            {
                Log.Debug(string.Format("Cannot connect to business layer of engine ID: {0}", engineId));
                // With fallback on, the failure is only logged at debug level and the engine-free
                // overload is tried. An exception from that overload reaches the caller. With
                // fallback off, the original exception is rethrown unchanged.
                if (fallbackToAny)
                {
                    return Create(exceptionHandler);
                }
                throw;
            }
            finally
            {
                // Runs on success, after a fallback and on a rethrow alike.
                Log.Debug("Finish creating business layer");
            }
        }

        #endregion
    }
}
