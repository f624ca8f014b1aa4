/*
 * Castle calls Intercept for each call on a business layer proxy. The proxy's Host and Port choose
 * a pool, and an opened channel is taken from that pool or newly created. The channel is set on
 * the proxy for the call and then returned to the pool. The pools are static and keyed by host and
 * port, so every interceptor for the same TBusinessLayer shares them.
 */
using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using Castle.DynamicProxy;
using ValteMex.Logging;
using ValteMex.VIM.Common;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Gives the business layer proxy a pooled channel for the time of one call and takes it back
    /// afterwards; a channel that failed is dropped.
    /// </summary>
    public class BusinessLayerProxyPoolInterceptor<TBusinessLayer> : IInterceptor
        where TBusinessLayer : class, IBusinessLayer
    {
        private static readonly Log log = new Log();
        private static readonly ConcurrentDictionary<string, ConcurrentBag<TBusinessLayer>> pools =
            new ConcurrentDictionary<string, ConcurrentBag<TBusinessLayer>>();

        private readonly int _poolSize;
        private readonly string _bindingName;
        private readonly string _tcpChannelUrl;
        private readonly BusinessLayerProxyBaseCreator<TBusinessLayer> _creator;

        public BusinessLayerProxyPoolInterceptor(int poolSize, string bindingName, string tcpChannelUrl, BusinessLayerProxyBaseCreator<TBusinessLayer> creator)
        {
            _poolSize = poolSize;
            _bindingName = bindingName;
            _tcpChannelUrl = tcpChannelUrl;
            _creator = creator;
        }

        public void Intercept(IInvocation invocation)
        {
            var proxy = invocation.InvocationTarget as IBusinessLayerProxy<TBusinessLayer>;
            if (proxy == null)
                throw new InvalidOperationException("The business layer call has no proxy to run through.");

            // Example: host srv and port 17777 give the key srv:17777, and a null host gives the
            // empty key shared by all local-endpoint channels.
            string key = proxy.Host == null ? string.Empty : proxy.Host + ":" + proxy.Port;
            ConcurrentBag<TBusinessLayer> pool = pools.GetOrAdd(key, k => new ConcurrentBag<TBusinessLayer>());

            TBusinessLayer channel;
            // A channel taken from the pool that is no longer Opened is not used, and a new one is
            // opened in its place.
            if (!pool.TryTake(out channel) || ((ICommunicationObject)channel).State != CommunicationState.Opened)
                channel = Open(proxy);

            proxy.BusinessLayer = channel;
            try
            {
                invocation.Proceed();
            }
            catch (CommunicationException)
            {
                MessageUtilities.ShutdownCommunicationObject((ICommunicationObject)channel);
                throw;
            }

            // When the pool is full the returned channel is closed instead of kept; with a size of
            // 10, a channel returned to a pool already holding 10 is shut down.
            if (pool.Count < _poolSize)
                pool.Add(channel);
            else
                MessageUtilities.ShutdownCommunicationObject((ICommunicationObject)channel);
        }

        /// <summary>
        /// A null host uses the configured or local endpoint. With a host, a failed connect is
        /// rethrown unless FallbackToAny is set, in which case it is logged and the same endpoint
        /// as for a null host is used.
        /// </summary>
        private TBusinessLayer Open(IBusinessLayerProxy<TBusinessLayer> proxy)
        {
            if (proxy.Host == null)
                return _creator.GetChannel(proxy.BindingConfiguration, true, _bindingName, _tcpChannelUrl);

            try
            {
                return _creator.Connect(proxy.Host, proxy.Port, proxy.BindingConfiguration, _bindingName, _tcpChannelUrl);
            }
            catch (Exception ex)
            {
                if (!proxy.FallbackToAny)
                    throw;
                log.Debug(string.Format("Cannot connect to business layer at {0}:{1}", proxy.Host, proxy.Port), ex);
                return _creator.GetChannel(proxy.BindingConfiguration, true, _bindingName, _tcpChannelUrl);
            }
        }
    }
}
