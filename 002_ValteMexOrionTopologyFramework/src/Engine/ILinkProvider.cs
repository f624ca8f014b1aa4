using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Common;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public interface ILinkProvider : ITopologyPhaseAction
	{
		bool CanGenerateNodes { get; }

		/// <summary>
		/// Makes the node known to the provider.
		/// </summary>
		void Actualize(INode nodeInfo);

		IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo);

		/// <summary>
		/// A node the provider knows of through nodeInfo but that is not in the topology yet.
		/// </summary>
		Maybe<INode> GetNewNode(INode nodeInfo);

		void RejectDuplicate(INode existingNode, INode duplicate);
	}
}
