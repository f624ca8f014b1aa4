using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Common
{
	/// <summary>
	/// Answers whether node2 can be reached from node1 when leaving through its neighbour.
	/// </summary>
	public interface ITransitiveLinkManager
	{
		bool AreTransitivelyConnected(NID node1, NID neighbour, NID node2);
		bool AreTransitivelyConnectedWithSomeNode(NID node1, NID neighbour, IReadOnlySet<NID> endNodes);
	}
}
