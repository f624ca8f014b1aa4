/*
 * Contract for a poller that measures a node's status and response time at a target address that
 * can be changed, and exposes its settings, whether cancellation is pending, and a progress
 * service.
 */
using System.Net;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Results;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Settings;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime
{
	public interface INodeResponseTimePoller
	{
		NodeResponseTimePollerSettings PollerSettings { get; }
		IPAddress TargetIP { get; set; }
		bool CancelPending { get; }

		bool PollStatusAndResponseTime(NodeStatusAndResponseTimeResult result);

		IPollerProgressService PollerProgressService { get; }
	}
}
