/*
 * Builds pooled proxies for the cloud monitoring business layer using Castle DynamicProxy. Each
 * Create call makes a pooled-mode VirtualizationCloudMonitoringBusinessLayerProxy that stores the
 * target host, port, binding and fallback flag. That object is then wrapped in an interface proxy
 * whose interceptor receives the pool size, binding name, URL template and a new base creator. The
 * wrapped object's own BusinessLayer is a target-less proxy, built once and cached in a static
 * field. Unlike the non-pooled creator, no connection is opened at creation time; the engine
 * overloads only look up the socket.
 */
using System;
using System.ServiceModel.Configuration;
using Castle.DynamicProxy;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.DALs;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.VIM.Common.EngineSockets;

namespace ValteMex.VIM.Common.CloudMonitoring
{
    internal class CloudMonitoringBusinessLayerProxyPoolCreator : CloudMonitoringBusinessLayerProxyBaseCreator
    {
        /// <summary>
        /// Static and set once by the static constructor. Its Generator and PoolSize are used for
        /// every proxy built here.
        /// </summary>
        private static readonly BusinessLayerProxyPoolBaseCreator Creator;

        private readonly IEngineSocketsDal _engineSocketsDal;

        /// <summary>
        /// Shared by all instances and filled on the first call to GetEmptyBusinessLayer.
        /// </summary>
        private static IVirtualizationCloudMonitoringBusinessLayer _emptyBusinessLayer;

        #region .ctor

        static CloudMonitoringBusinessLayerProxyPoolCreator()
        {
            Creator = new BusinessLayerProxyPoolBaseCreator();
        }

        public CloudMonitoringBusinessLayerProxyPoolCreator(IEngineSocketsDal engineSocketsDal)
        {
            if (engineSocketsDal == null)
            {
                throw new ArgumentNullException("engineSocketsDal");
            }

            _engineSocketsDal = engineSocketsDal;
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Host and port are null when called from the overload without an engine. Calls on the
        /// returned object pass through the interceptor before they reach businessLayer, whose
        /// properties hold the connection details.
        /// </summary>
        private IVirtualizationCloudMonitoringBusinessLayer GenerateDynamicProxy(string host, string port, IBindingConfigurationElement bindingConfiguration, HandleBusinessLayerException exceptionHandler, bool fallbackToAny)
        {
            VirtualizationCloudMonitoringBusinessLayerProxy businessLayer = new VirtualizationCloudMonitoringBusinessLayerProxy
                (
                    GetEmptyBusinessLayer(),
                    exceptionHandler,
                    host,
                    port,
                    bindingConfiguration,
                    fallbackToAny
                );

            // Each proxy gets a new interceptor and a new base creator; neither is shared between
            // proxies.
            IVirtualizationCloudMonitoringBusinessLayer proxy = (IVirtualizationCloudMonitoringBusinessLayer)Creator.Generator.CreateInterfaceProxyWithTargetInterface(
                typeof(IVirtualizationCloudMonitoringBusinessLayer),
                businessLayer,
                new[]{new BusinessLayerProxyPoolInterceptor<IVirtualizationCloudMonitoringBusinessLayer>
                (
                    Creator.PoolSize, DefaultBindingName, TcpChannelUrl,
                    new BusinessLayerProxyBaseCreator<IVirtualizationCloudMonitoringBusinessLayer>()
                )});

            return proxy;
        }

        /// <summary>
        /// A proxy without a target has no implementation behind it, so its calls are answered only
        /// by its interceptor.
        /// </summary>
        private IVirtualizationCloudMonitoringBusinessLayer GetEmptyBusinessLayer()
        {
            // Built on the first call, then reused by every later call from any instance.
            if (_emptyBusinessLayer == null)
            {
                BusinessLayerProxyPoolInterceptor<IVirtualizationCloudMonitoringBusinessLayer> interceptor =
                    new BusinessLayerProxyPoolInterceptor<IVirtualizationCloudMonitoringBusinessLayer>
                        (
                            Creator.PoolSize, DefaultBindingName, TcpChannelUrl,
                            new BusinessLayerProxyBaseCreator<IVirtualizationCloudMonitoringBusinessLayer>()
                        );

                _emptyBusinessLayer = (IVirtualizationCloudMonitoringBusinessLayer)Creator.Generator.CreateInterfaceProxyWithoutTarget(
                    typeof(IVirtualizationCloudMonitoringBusinessLayer),
                    interceptor);
            }

            return _emptyBusinessLayer;
        }
        #endregion


        #region IBusinessLayerCommon Members

        public override IVirtualizationCloudMonitoringBusinessLayer Create(HandleBusinessLayerException exceptionHandler, int engineId, bool fallbackToAny, IBindingConfigurationElement bindingConfiguration = null)
        {
            // Only the socket lookup happens here, with no try/catch. A failing lookup reaches the
            // caller even when fallbackToAny is true, because the flag is only stored on the
            // proxy.
            EngineSocket engineSocket = _engineSocketsDal.GetEngineSocket(engineId);

            return GenerateDynamicProxy(engineSocket.Host, engineSocket.Port, bindingConfiguration, exceptionHandler, fallbackToAny);
        }

        public override IVirtualizationCloudMonitoringBusinessLayer Create()
        {
            return Create(null);
        }

        public override IVirtualizationCloudMonitoringBusinessLayer Create(HandleBusinessLayerException exceptionHandler)
        {
            return Create(exceptionHandler, (IBindingConfigurationElement)null);
        }

        public override IVirtualizationCloudMonitoringBusinessLayer Create(HandleBusinessLayerException exceptionHandler, IBindingConfigurationElement bindingConfiguration)
        {
            // Host and port stay null, and fallback is set to true.
            return GenerateDynamicProxy(null, null, bindingConfiguration, exceptionHandler, true);
        }

        public override IVirtualizationCloudMonitoringBusinessLayer CreatePrimary(HandleBusinessLayerException exceptionHandler)
        {
            return CreatePrimary(exceptionHandler, null);
        }

        public override IVirtualizationCloudMonitoringBusinessLayer CreatePrimary(HandleBusinessLayerException exceptionHandler, IBindingConfigurationElement bindingConfiguration)
        {
            // The primary engine's ID comes from EngineDAL, with fallback on.
            return Create(exceptionHandler, EngineDAL.GetPrimaryEngineId(), true, bindingConfiguration);
        }

        public override IVirtualizationCloudMonitoringBusinessLayer Create(HandleBusinessLayerException exceptionHandler, int engineId)
        {
            // Fallback defaults to true, and no binding configuration is given.
            return Create(exceptionHandler, engineId, true, null);
        }

        #endregion
    }
}
