/*
 * Supplies proxies to the local scheduler and never to a remote router. It rejects a null or empty
 * target host. For every other request it returns a new JobRouterExecutionProxy over the same
 * local scheduler and LocalRouterUri. The target URI and endpoint address are ignored.
 */
using System;
using ValteMex.JobEngine.Scheduling;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Routing
{
    public class LocalRouterProxyManager: RouterProxyManagerBase
    {
        private readonly IJobSchedulerInternal localRouter;

        public LocalRouterProxyManager(IJobSchedulerInternal localRouter)
        {
            this.localRouter = localRouter ?? throw new ArgumentNullException("localRouter");
        }

        protected override IJobExecutionRouterProxy MakeProxy(Uri targetRouterUri, string targetHost, string endpointAddress)
        {
            if (string.IsNullOrEmpty(targetHost)) throw new ArgumentNullException("targetHost");

            return new JobRouterExecutionProxy(localRouter, LocalRouterUri);
        }
    }
}
