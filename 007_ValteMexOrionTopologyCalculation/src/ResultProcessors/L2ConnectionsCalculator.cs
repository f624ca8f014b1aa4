/*
 * Turns layer-2 links from a calculation result into topology connections. FilterLinks gathers
 * port-to-port and CAM-based links from the nodes. GetTopologyConnections maps each link's
 * endpoints to node and interface IDs, then removes redundant edges, adding a complementary-link
 * pass when provider configuration enables it.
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
	public class L2ConnectionsCalculator : ConnectionsCalculator
	{
		public L2ConnectionsCalculator(List<ProviderConfig> dataProviderConfig)
			: base(dataProviderConfig)
		{
		}

		public override IEnumerable<ILinkTo> FilterLinks(IEnumerable<INode> nodes)
		{
			// A null node sequence yields an empty list instead of throwing.
			if (nodes == null)
			{
				return new List<ILinkTo>();
			}
			var result = new List<ILinkTo>();
			foreach (var node in nodes)
			{
				result.AddRange(node.GetLinksOfType<Layer2PortToPortLinkTo>());
				result.AddRange(node.GetLinksOfType<Layer2CamBasedLinkTo>());
			}
			return result;
		}

		public List<ITopologyConnection> GetTopologyConnections(IEnumerable<ILinkTo> links, Result calculationResult,
			IList<INodeTopologyInterface> interfaces, List<ProviderConfig> dataProviderConfig)
		{
			var edges = new List<ITopologyConnection>();
			// Only nodes with a NodeID feature can be endpoints; a link whose source or target is
			// not among them is skipped.
			var groupedNodesDictionary = calculationResult.Nodes.Where(n => n.HasFeature(FeatureId.NodeID)).ToList();
			foreach (var link in links)
			{
				var src = groupedNodesDictionary.FirstOrDefault(n => n.Id == link.SourceNodeId);
				var dest = groupedNodesDictionary.FirstOrDefault(n => n.Id == link.TargetNodeId);
				if (src != null && dest != null)
				{
					var sourceNodeId = src.GetFeature<NodeID>(FeatureId.NodeID).Value.Value;
					var targetNodeId = dest.GetFeature<NodeID>(FeatureId.NodeID).Value.Value;
					// A node marked FromRandomSources makes that endpoint a shadow node.
					var isRandSrcShadow = src.HasFeature(FeatureId.FromRandomSources);
					var isRandDstShadow = dest.HasFeature(FeatureId.FromRandomSources);

					switch (link)
					{
						// A CAM link knows only the target's MAC, so the target interface is
						// looked up by physical address among the target node's interfaces. A
						// missing port ID becomes port 0.
						case Layer2CamBasedLinkTo cam:
							edges.Add(CreateTopologyEdge(TopologyConnectionType.L2, sourceNodeId, targetNodeId, interfaces == null ? null : GetInterfaceId(interfaces.Where(i => i.NodeID == sourceNodeId).ToList(), cam.SourcePort.IfIndex, cam.SourcePort.IfName), interfaces == null ? null : GetInterfaceIdByMac(interfaces.Where(i => i.NodeID == targetNodeId).ToList(), cam.TargetMac), cam.SourcePort.PortId == null ? 0 : cam.SourcePort.PortId.Value, cam.TargetMac.ToString(), null, cam.Generator, isRandSrcShadow, isRandDstShadow));
							break;
						// Both ends are resolved by index, falling back to name, within each
						// endpoint node's own interfaces.
						case Layer2PortToPortLinkTo portToPort:
							edges.Add(CreateTopologyEdge(TopologyConnectionType.L2, sourceNodeId, targetNodeId, interfaces == null ? null : GetInterfaceId(interfaces.Where(i => i.NodeID == sourceNodeId).ToList(), portToPort.SourcePort.IfIndex, portToPort.SourcePort.IfName), interfaces == null ? null : GetInterfaceId(interfaces.Where(i => i.NodeID == targetNodeId).ToList(), portToPort.TargetPort.IfIndex, portToPort.TargetPort.IfName), portToPort.SourcePort.PortId == null ? 0 : portToPort.SourcePort.PortId.Value, null, null, portToPort.Generator, isRandSrcShadow, isRandDstShadow));
							break;
						// Direct links carry no interface or port data and are never flagged as
						// shadow.
						case Layer2DirectLinkTo _:
							edges.Add(CreateTopologyEdge(TopologyConnectionType.L2, sourceNodeId, targetNodeId, null, null, 0, null, null, link.Generator));
							break;
					}
				}
			}

			// A missing key, or a value that bool.TryParse rejects, leaves the selector disabled.
			var providerConfig = dataProviderConfig.FirstOrDefault(p =>
				p.Key == "ComplementaryLinksSelectorL2");
			var complementaryLinksEnabled = false;
			if (providerConfig != null)
			{
				bool.TryParse(providerConfig.Value, out complementaryLinksEnabled);
			}

			Log.WarnFormat("ComplementaryLinksSelectorL2 = {0}", complementaryLinksEnabled);

			List<ITopologyConnection> wipeEdges;
			if (complementaryLinksEnabled)
			{
				// With the selector on, the first pass keeps both directions for the
				// complementary-link processing, and the final pass then drops reverse-direction
				// groups.
				wipeEdges = RemoveRedundancy(edges, false);
				ComplementaryLinksProcessor.RemoveComplementaryLinks(wipeEdges, TopologyConnectionBuilder);
				ComplementaryLinksProcessor.MergeComplementaryLinks(wipeEdges);
				wipeEdges = RemoveRedundancy(wipeEdges, true);
				Log.WarnFormat("Number of L2 edges was decreased from {0} to {1}", edges.Count, wipeEdges.Count);
			}
			else
			{
				// Without the selector, a single pass keeps one direction per node pair.
				wipeEdges = RemoveRedundancy(edges, true);
			}
						
			return wipeEdges;
		}
	}
}
