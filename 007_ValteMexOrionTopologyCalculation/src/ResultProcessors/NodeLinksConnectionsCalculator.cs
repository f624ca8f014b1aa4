/*
 * Builds connections of one configured type from every TLink link on the result's nodes.
 * FilterLinks collects those links. GetTopologyConnections keeps a link only when both its ends
 * carry a NodeID feature, makes a node-to-node edge with no interfaces or subnet, and removes
 * redundant edges.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Common.Enums;
using ValteMex.Orion.Topology.Common.Interfaces;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Calculation.ResultProcessors
{
	/// <summary>
	/// Connections from links of one type that join whole nodes, such as virtualization and
	/// segment membership links; both ends are node ends.
	/// </summary>
	public class NodeLinksConnectionsCalculator<TLink> : ConnectionsCalculator where TLink : class, ILinkTo
	{
		private readonly TopologyConnectionType connectionType;

		public NodeLinksConnectionsCalculator(List<ProviderConfig> dataProviderConfig, TopologyConnectionType connectionType)
			: base(dataProviderConfig)
		{
			this.connectionType = connectionType;
		}

		public override IEnumerable<ILinkTo> FilterLinks(IEnumerable<INode> nodes)
		{
			if (nodes == null)
			{
				return new List<ILinkTo>();
			}
			return nodes.SelectMany(node => node.GetLinksOfType<TLink>()).ToList();
		}

		public List<ITopologyConnection> GetTopologyConnections(IEnumerable<ILinkTo> links, Result calculationResult)
		{
			// Maps each calculation node Id to its monitored node id; ToDictionary throws if two
			// such nodes share an Id.
			var nodeIds = calculationResult.Nodes.Where(n => n.HasFeature(FeatureId.NodeID))
				.ToDictionary(n => n.Id, n => n.GetFeature<NodeID>(FeatureId.NodeID).Value.Value);
			var edges = new List<ITopologyConnection>();
			foreach (var link in links)
			{
				int sourceNodeId, targetNodeId;
				if (nodeIds.TryGetValue(link.SourceNodeId, out sourceNodeId) && nodeIds.TryGetValue(link.TargetNodeId, out targetNodeId))
				{
					// The link's own Generator goes onto the edge, so the edge shows which
					// generator made it.
					edges.Add(CreateTopologyEdge(connectionType, sourceNodeId, targetNodeId, null, null, 0, null, null, link.Generator));
				}
			}

			return RemoveRedundancy(edges, true);
		}
	}
}
