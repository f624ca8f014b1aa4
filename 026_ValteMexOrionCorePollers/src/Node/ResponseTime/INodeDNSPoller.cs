/*
 * Contract for a DNS poll that fills in a shared status and response-time result.
 */
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Results;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime
{
	public interface INodeDNSPoller
	{
		bool PollDNS(NodeStatusAndResponseTimeResult result);
	}
}
