using System;
using System.Globalization;
using ValteMex.JobEngine.Scheduling;

namespace ValteMex.JobEngine.Routing
{
	/// <summary>
	/// Manages RouterProxy
	/// </summary>
	public class RouterProxyManager
	{
		private IJobSchedulerEngine localRouter;

		public RouterProxyManager(IJobSchedulerEngine localRouter)
		{
			if (localRouter == null)
				throw new ArgumentNullException("localRouter");

			this.localRouter = localRouter;
		}

		/// <summary>
		/// Makes a Router Proxy
		/// </summary>
		/// <param name="targetRouter">destination router's hostname or IPaddress</param>
		/// <returns>Returns a JobExecutionRouterProxy Proxy</returns>
		public IJobExecutionRouterProxy MakeProxy(string targetRouter)
		{
			if (string.IsNullOrEmpty(targetRouter))
				throw new ArgumentNullException("targetRouter");

			var endpoint = new Uri("net.pipe://localhost/valtemex/jobengine/router");
			// Only remote targets use TCP on a fixed port; a local target is served in-process
			// through the local router, and the named-pipe address is passed along only as its
			// endpoint.
			if (!HostHelper.IsLocal(targetRouter))
			{
				endpoint = new Uri(string.Format(CultureInfo.InvariantCulture,
					"net.tcp://{0}:17777/valtemex/jobengine/router", targetRouter));
				return new JobRouterWCFProxy(endpoint);
			}

			return new JobRouterExecutionProxy(localRouter, endpoint);
		}
	}
}
