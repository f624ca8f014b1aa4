/*
 * Builds the router proxy manager for a router engine: a messaging service is created per engine
 * from the injected factory and passed, together with the engine's local scheduler, to a new
 * RouterProxyManager.
 */
using System;

namespace ValteMex.JobEngine.Routing
{
	/// <summary>
	/// Facilitates construction of <see cref="IRouterProxyManager"/>.
	/// </summary>
	public class RouterProxyManagerFactory : IRouterProxyManagerFactory
	{
        public AgentSupport.IMessagingServiceFactory MessagingFactory { get; }

        public RouterProxyManagerFactory(AgentSupport.IMessagingServiceFactory messagingFactory)
        {
            // A null factory is rejected here, so Create can use it without a check.
            MessagingFactory = messagingFactory ?? throw new ArgumentNullException(nameof(messagingFactory));
        }

        public IRouterProxyManager Create(IJobRouterEngine routerEngine)
        {
            var msgService = MessagingFactory.Create(routerEngine);
            return new RouterProxyManager(routerEngine.LocalScheduler, msgService);
        }
    }
}
