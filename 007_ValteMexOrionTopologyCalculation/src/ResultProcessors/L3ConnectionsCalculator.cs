/*
 * Builds layer 3 connections from a calculation result's next-hop and subnet links. FilterLinks
 * gathers both link kinds from every node. GetTopologyConnections maps each link's two ends onto
 * monitored node ids and turns the link into an L3 edge. It then removes redundant edges, with a
 * complementary-link pass in between when the provider config turns that on.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Common.Enums;
using ValteMex.Orion.Topology.Common.Interfaces;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Links;

namespace ValteMex.Orion.Topology.Calculation.ResultProcessors
{
	public class L3ConnectionsCalculator : ConnectionsCalculator
	{
		public L3ConnectionsCalculator(List<ProviderConfig> dataProviderConfig)
			: base(dataProviderConfig)
		{
		}

		/// <summary>
		/// Next-hop links and links through a shared subnet; the plain direct links that come with
		/// the subnet links are left out.
		/// </summary>
		public override IEnumerable<ILinkTo> FilterLinks(IEnumerable<INode> nodes)
		{
			if (nodes == null)
			{
				return new List<ILinkTo>();
			}
			var result = new List<ILinkTo>();
			foreach (var node in nodes)
			{
				result.AddRange(node.GetLinksOfType<Layer3NextHopLinkTo>());
				result.AddRange(node.GetLinksOfType<Layer3SubnetLinkTo>());
			}
			return result;
		}

		public List<ITopologyConnection> GetTopologyConnections(IEnumerable<ILinkTo> links, Result calculationResult,
			IList<INodeTopologyInterface> interfaces, List<ProviderConfig> dataProviderConfig)
		{
			var edges = new List<ITopologyConnection>();
			// Only nodes that carry a NodeID feature can become edge ends; a link touching any
			// other node is dropped below.
			var nodesWithId = calculationResult.Nodes.Where(n => n.HasFeature(FeatureId.NodeID)).ToList();
			foreach (var link in links)
			{
				// When several nodes share an Id, the first one in the list is used.
				var src = nodesWithId.FirstOrDefault(n => n.Id == link.SourceNodeId);
				var dest = nodesWithId.FirstOrDefault(n => n.Id == link.TargetNodeId);
				if (src != null && dest != null)
				{
					var sourceNodeId = src.GetFeature<NodeID>(FeatureId.NodeID).Value.Value;
					var targetNodeId = dest.GetFeature<NodeID>(FeatureId.NodeID).Value.Value;

					// Any other link type falls through the switch and adds no edge.
					switch (link)
					{
						case Layer3NextHopLinkTo nextHop:
							// Only the router's outgoing interface is known; the next hop's side
							// stays a node end.
							edges.Add(CreateTopologyEdge(TopologyConnectionType.L3, sourceNodeId, targetNodeId, interfaces == null ? null : GetInterfaceId(interfaces.Where(i => i.NodeID == sourceNodeId).ToList(), nextHop.SourceIfIndex, null), null, 0, null, nextHop.TargetSubnet.ToString(), nextHop.Generator));
							break;
						case Layer3SubnetLinkTo subnetLink:
							// A subnet link gives no interface at either end; the subnet's text
							// labels the edge.
							edges.Add(CreateTopologyEdge(TopologyConnectionType.L3, sourceNodeId, targetNodeId, null, null, 0, null, subnetLink.Subnet.ToString(), subnetLink.Generator));
							break;
					}
				}
			}

			// The setting counts as on only when its value parses as true; a missing key or an
			// unparsable value leaves it false.
			var providerConfig = dataProviderConfig.FirstOrDefault(p =>
				p.Key == KnownDataProviderConfigs.ComplementaryLinksSelectorL3);
			var complementaryLinksEnabled = false;
			if (providerConfig != null)
			{
				bool.TryParse(providerConfig.Value, out complementaryLinksEnabled);
			}

			List<ITopologyConnection> wipeEdges;
			if (complementaryLinksEnabled)
			{
				// With the setting on, redundancy is removed with false, complementary links are
				// removed and merged, and then redundancy is removed again with true. Without the
				// setting only the final pass runs.
				wipeEdges = RemoveRedundancy(edges, false);
				ComplementaryLinksProcessor.RemoveComplementaryLinks(wipeEdges, TopologyConnectionBuilder);
				ComplementaryLinksProcessor.MergeComplementaryLinks(wipeEdges);
				wipeEdges = RemoveRedundancy(wipeEdges, true);
			}
			else
			{
				wipeEdges = RemoveRedundancy(edges, true);
			}

			return wipeEdges;
		}
	}
}
