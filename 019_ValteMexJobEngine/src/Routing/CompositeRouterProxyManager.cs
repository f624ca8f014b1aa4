using System;
using System.Linq;

namespace ValteMex.JobEngine.Routing
{
    /// <summary>
    /// Tries the inner managers in array order. The first one that returns a non-null proxy wins,
    /// so the order of the array sets the preference.
    /// </summary>
    public class CompositeRouterProxyManager : IRouterProxyManager
    {
        private readonly IRouterProxyManager[] routerProxyManagers;
     
        public CompositeRouterProxyManager(params IRouterProxyManager[] routerProxyManagers)
        {
            if (routerProxyManagers == null) throw new ArgumentNullException("routerProxyManagers");
            // There must be at least one manager; otherwise the call to First could never succeed.
            if (routerProxyManagers.Length == 0) throw new ArgumentException("Empty list of managers is not allowed.", "routerProxyManagers");

            this.routerProxyManagers = routerProxyManagers;
        }

        internal IRouterProxyManager[] RouterProxyManagers
        {
            get { return routerProxyManagers; }
        }

        /// <summary>
        /// Get nearest remoting proxy to the given target router using AppDomain.
        /// </summary>
        /// <param name="targetRouterHostname">Name of the router to communicate with.</param>
        /// <returns>Proxy object implementing <see cref="IJobExecutionRouterProxy"/> interface.</returns>
        public IJobExecutionRouterProxy MakeProxy(string targetRouterHostname)
        {
            // Select is lazy, so managers after the first one that returns a non-null proxy are
            // never called. If every manager returns null, First throws InvalidOperationException.
            return
                routerProxyManagers.Select(r => r.MakeProxy(targetRouterHostname)).Where(r => r != null).First();
        }

        /// <summary>
        /// Get nearest remoting proxy to the given target router using AppDomain and using a specific endpoint address.
        /// The proxy may not apply the endpoint depending of type of the communication tunnel used. E.g. the AppDomainManager ignores it.
        /// </summary>
        /// <param name="targetRouterHostname">Name of the router to communicate with.</param>
        /// <param name="endpointAddress">Specify service endpoint address (as and URL) to use. Please note that not all communication tunnels
        /// need to apply endpoint address. E.g. the AppDomain proxy ignores it.</param>
        /// <returns>Proxy object implementing <see cref="IJobExecutionRouterProxy"/> interface.</returns>
        public IJobExecutionRouterProxy MakeProxy(string targetRouterHostname, string endpointAddress)
        {
            return
                routerProxyManagers.Select(r => r.MakeProxy(targetRouterHostname, endpointAddress)).Where(r => r != null).
                    First();
        }

        /// <summary>
        /// Get nearest remoting proxy to the target router using Uri. The Uri address works with any type of remoting transport.
        /// The Uri may need to be converted by the proxy to work with the given transport (e.g. filling the hostname if it's missing).
        /// </summary>
        /// <param name="targetRouterUri">Uri to target the other router.</param>
        /// <returns>Proxy that communicates with target router via given Uri either through AppDomain or via WCF enpoint.</returns>
        public IJobExecutionRouterProxy MakeProxy(Uri targetRouterUri)
        {
            if (targetRouterUri == null) throw new ArgumentNullException("targetRouterUri");

            // The null check runs here because the inner managers would otherwise each receive
            // null.
            return routerProxyManagers.Select(r => r.MakeProxy(targetRouterUri)).Where(r => r != null).First();
        }

        public void Start()
        {
            // There is no rollback: if one manager throws, the ones before it stay started and the
            // ones after it are never started.
            foreach (var manager in routerProxyManagers)
            {
                manager.Start();
            }
        }

        public void Stop()
        {
            foreach (var manager in routerProxyManagers)
            {
                manager.Stop();
            }
        }
    }
}
