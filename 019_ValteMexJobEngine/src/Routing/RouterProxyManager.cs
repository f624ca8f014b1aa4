using System;
using ValteMex.JobEngine.Scheduling;

namespace ValteMex.JobEngine.Routing
{
	/// <summary>
	/// Manages RouterProxy
	/// </summary>
	public class RouterProxyManager : RouterProxyManagerBase
	{
		private IJobSchedulerInternal localRouter;
		private readonly AgentSupport.IMessagingService messagingService;

		public RouterProxyManager(IJobSchedulerInternal localRouter, AgentSupport.IMessagingService messagingService)
		{
			if (localRouter == null)
				throw new ArgumentNullException("localRouter");
			if (messagingService == null)
				throw new ArgumentNullException("messagingService");

			this.localRouter = localRouter;
			this.messagingService = messagingService;
		}

		public override void Start()
		{
			messagingService.Start();
		}

		public override void Stop()
		{
			messagingService.Stop();
		}

		/// <summary>
		/// Makes a Router Proxy
		/// </summary>
		/// <param name="targetRouterUri">destination router's URI, null when only the host name is known</param>
		/// <param name="targetRouter">destination router's hostname or IPaddress</param>
		/// <param name="endpointAddress">destination router's endpoint, null for the standard one</param>
		/// <returns>Returns a JobExecutionRouterProxy Proxy</returns>
		protected override IJobExecutionRouterProxy MakeProxy(Uri targetRouterUri, string targetRouter, string endpointAddress)
		{
			if (string.IsNullOrEmpty(targetRouter))
				throw new ArgumentNullException("targetRouter");

			// Agent routers are reached through the agent messaging service.
			if (targetRouterUri != null && AgentSupport.Routing.JobRouterAgentProxy.IsAgentRouter(targetRouterUri))
			{
				return new AgentSupport.Routing.JobRouterAgentProxy(AgentSupport.Routing.JobRouterAgentProxy.EndpointAddressFromRouterUri(targetRouterUri), messagingService, localRouter);
			}

			var endpoint = LocalRouterUri;
			// Only remote targets use TCP on a fixed port; a local target is served in-process
			// through the local router, and the named-pipe address is passed along only as its
			// endpoint.
			if (!HostHelper.IsLocal(targetRouter))
			{
				endpoint = endpointAddress != null ? new Uri(endpointAddress) : ToRemoteUri(targetRouter);
				return new JobRouterWCFProxy(endpoint);
			}

			return new JobRouterExecutionProxy(localRouter, endpoint);
		}
	}
}
