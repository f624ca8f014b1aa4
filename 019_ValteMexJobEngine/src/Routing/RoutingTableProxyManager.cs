/*
 * Resolves a router host name to a proxy. Each routing-table source is asked in turn for a path
 * from the local router to that host, and the proxy type of the first match is built. Agent paths
 * get a proxy over the shared messaging service; WCF paths get a TCP proxy built from the target
 * host. Only host-name lookups without an endpoint address are supported, and the other MakeProxy
 * overloads return null.
 */
using System;
using System.Collections.Generic;
using AgentSupport = ValteMex.JobEngine.AgentSupport;
using ValteMex.JobEngine.AgentSupport.Routing;
using ValteMex.JobEngine.Scheduling;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Routing
{
    public class RoutingTableProxyManager : IRouterProxyManager
    {
        private static readonly Log Log = new Log();
        private readonly IJobSchedulerInternal localRouter;
        private readonly AgentSupport.IMessagingService messagingService;
        private readonly IEnumerable<IRoutingTableSource> routingSources;

        public RoutingTableProxyManager(IJobSchedulerInternal localRouter, AgentSupport.IMessagingService messagingService, IEnumerable<IRoutingTableSource> routingSources)
        {
            this.localRouter = localRouter ?? throw new ArgumentNullException(nameof(localRouter));
            this.messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            this.routingSources = routingSources ?? throw new ArgumentNullException(nameof(routingSources));
        }

        public void Start() { }
        public void Stop() { }

        public IJobExecutionRouterProxy MakeProxy(string targetRouterHostname)
        {
            // Sources are enumerated afresh on every call, in their own order. The first non-null
            // path wins, and null is returned when no source knows the host.
            foreach (var routingSource in routingSources)
            {
	            var routingInfo = routingSource.GetRoutingPath(localRouter.Name, targetRouterHostname);
                if (routingInfo == null)
                {
                    continue;
                }

                // Checked first so the interpolated message is built only when debug logging is
                // on.
                if (Log.IsDebugEnabled)
                {
                    Log.Debug($"Routing path for '{targetRouterHostname}': TargetInstanceId: {routingInfo.TargetInstanceId}, ProxyType: {routingInfo.ProxyType}, TargetProxy: {routingInfo.ProxyTarget}");
                }

                return CreateRouterProxy(routingInfo);
            }

            return null;
        }

        public IJobExecutionRouterProxy MakeProxy(string targetRouterHostname, string endpointAddress)
        {
            // Only a null address falls through to the routing lookup; any given endpoint address
            // yields null.
            if (endpointAddress == null)
            {
                return MakeProxy(targetRouterHostname);
            }
            
            return null;
        }

        public IJobExecutionRouterProxy MakeProxy(Uri targetRouterUri)
        {
            return null;
        }

        private IJobExecutionRouterProxy CreateRouterProxy(RoutingTableItem routingInfo)
        {
            switch (routingInfo.ProxyType)
            {
            case RouterProxyType.Agent:
                return new JobRouterAgentProxy(routingInfo.ProxyTarget, messagingService, localRouter);
            case RouterProxyType.WCF:
                Uri uri = RouterProxyManagerBase.ToRemoteUri(routingInfo.ProxyTarget);
                return new JobRouterWCFProxy(uri);
            default:
                // An unsupported proxy type fails the whole MakeProxy call instead of moving on to
                // the next source.
                throw new InvalidOperationException($"Routing path is defined for unsupported proxy type '{routingInfo.ProxyType}'");
            }
        }
    }
}
