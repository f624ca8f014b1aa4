/*
 * Builds a routing-table proxy manager for each router engine. The routing sources given here are
 * kept as one collection and shared by every manager this factory creates. A new messaging service
 * is requested from the messaging factory for each engine. Both dependencies are checked for null
 * at construction, so Create uses them unchecked.
 */
using System;
using System.Collections.Generic;
using ValteMex.JobEngine.AgentSupport;

namespace ValteMex.JobEngine.Routing
{
	/// <summary>
	/// Facilitates construction of <see cref="IRouterProxyManager"/>.
	/// </summary>
	public class RoutingTableProxyManagerFactory : IRouterProxyManagerFactory
	{
	    public IEnumerable<IRoutingTableSource> RoutingSources { get; }
	    public IMessagingServiceFactory MessagingFactory { get; }

	    public RoutingTableProxyManagerFactory(IEnumerable<IRoutingTableSource> routingSources, IMessagingServiceFactory messagingFactory)
	    {
	        RoutingSources = routingSources ?? throw new ArgumentNullException(nameof(routingSources));
	        MessagingFactory = messagingFactory ?? throw new ArgumentNullException(nameof(messagingFactory));

        }

        public IRouterProxyManager Create(IJobRouterEngine routerEngine)
        {
            var msgService = MessagingFactory.Create(routerEngine);
            return new RoutingTableProxyManager(routerEngine.LocalScheduler, msgService, RoutingSources);
        }
    }
}
