/*
 * Creates MessagingService instances and reuses the last one it built. Each new service gets the
 * store and settings passed to this factory. Create builds a replacement only when the router it
 * is given is a different object from the cached service's LocalRouter.
 */
using System;
using ValteMex.JobEngine.Routing;

namespace ValteMex.JobEngine.AgentSupport
{
    public class MessagingServiceFactory : IMessagingServiceFactory
    {
        private readonly IRouterTrackingStoreCache store;
        private readonly IAgentSupportSettings agentSupportSettings;
        private MessagingService cachedService;

        public MessagingServiceFactory(IRouterTrackingStoreCache store, IAgentSupportSettings agentSupportSettings)
        {
            if (store == null) throw new ArgumentNullException("store");
            if (agentSupportSettings == null) throw new ArgumentNullException("agentSupportSettings");

            this.store = store;
            this.agentSupportSettings = agentSupportSettings;
        }

        public IMessagingService Create(IJobRouterEngine router)
        {
            // This compares object references, not equality. A distinct but equal router object
            // still gets a new service, and the old cached service is simply dropped.
            if (!ReferenceEquals(this.cachedService?.LocalRouter, router))
                this.cachedService = new MessagingService(router, store, agentSupportSettings);

            return cachedService;
        }
    }
}
