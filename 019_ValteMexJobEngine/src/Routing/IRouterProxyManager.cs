/*
 * Builds router proxies from a hostname, a hostname plus endpoint address, or a URI, with Start
 * and Stop. A factory binds the manager to a router engine.
 */
using System;

namespace ValteMex.JobEngine.Routing
{
    public interface IRouterProxyManager
    {
        IJobExecutionRouterProxy MakeProxy(string targetRouterHostname);
        IJobExecutionRouterProxy MakeProxy(string targetRouterHostname, string endpointAddress);
        IJobExecutionRouterProxy MakeProxy(Uri targetRouterUri);

		void Start();
		void Stop();
	}

	public interface IRouterProxyManagerFactory
	{
		IRouterProxyManager Create(IJobRouterEngine routerEngine);
	}
}
