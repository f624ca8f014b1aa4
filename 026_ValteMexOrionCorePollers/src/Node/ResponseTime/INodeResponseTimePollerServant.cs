/*
 * Internal contract for a helper that runs a poll through a given poller and returns the result.
 */
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Results;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime
{
	interface INodeResponseTimePollerServant
	{
		NodeStatusAndResponseTimeResult Poll(INodeResponseTimePoller poller);
	}
}
