using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Links;

namespace ValteMex.Orion.Topology.Framework.Actions.L3
{
	/// <summary>
	/// Links a router to the node owning the next hop of each of its routes that is not local.
	/// </summary>
	public sealed class Layer3NextHopLinkProvider : ILinkProvider, ITopologyPhaseActionInit
	{
		public static ILinkProvider Create(bool allowCreateNewNodes)
		{
			return new Layer3NextHopLinkProvider(allowCreateNewNodes);
		}

		public bool CanGenerateNodes
		{
			get { return allowNewNodeGenerating; }
		}

		private Layer3NextHopLinkProvider(bool allowNewNodeGenerating)
		{
			this.allowNewNodeGenerating = allowNewNodeGenerating;
		}

		public void Actualize(INode nodeInfo)
		{
			ActualizeForId(nodeInfo, nodeInfo.Id);
		}

		private void ActualizeForId(INode nodeInfo, NID nodeId)
		{
			var ipAddresses = nodeInfo.GetFeature<IpAddressList>(FeatureId.IpAddressList);
			nodesByIp.AddRange(ipAddresses.ToSequence(), it => it, it => nodeId);
		}

		/// <summary>
		/// Routes without a usable next hop, such as 0.0.0.0, are skipped.
		/// </summary>
		private static IEnumerable<RouteTableEntry> GetRoutesViaNextHop(INode nodeInfo)
		{
			return nodeInfo.GetFeature<RouteTableEntryList>(FeatureId.L3_RouteTable).ToSequence()
				.Where(it => !it.IsLocal && !it.NextHop.IsEmpty());
		}

		public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
		{
			var result = new List<ILinkTo>();
			foreach (RouteTableEntry route in GetRoutesViaNextHop(nodeInfo))
			{
				// A next hop owned by the router itself gives no link.
				foreach (NID target in nodesByIp.GetValuesForKey(route.NextHop).Where(it => it != nodeInfo.Id))
				{
					result.Add(new Layer3NextHopLinkTo(nodeInfo.Id, target, route.TargetSubnet, route.OutgoingIfIndex));
				}
			}

			return result;
		}

		/// <summary>
		/// Creates a node for the first next hop no node owns yet, holding just that address.
		/// </summary>
		public Maybe<INode> GetNewNode(INode nodeInfo)
		{
			if (!allowNewNodeGenerating)
				return Maybe.None<INode>();

			IpAddress unknownNextHop = GetRoutesViaNextHop(nodeInfo)
				.Select(it => it.NextHop)
				.FirstOrDefault(it => nodesByIp.DoesNotContainKey(it));
			if (unknownNextHop == null)
				return Maybe.None<INode>();

			INode newNode = nodeFactory.Create();
			newNode.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value.Add(unknownNextHop);
			return Maybe.Some(newNode);
		}

		public void RejectDuplicate(INode existingNode, INode duplicate)
		{
			ActualizeForId(existingNode, existingNode.Id);
			ActualizeForId(duplicate, existingNode.Id);
		}

		public void Initialize(TopologyConfiguration configuration, ITopologyPhase parentPhase,
			TopologyPhaseContext phaseContext)
		{
			nodeFactory = configuration.NodeFactory;
		}

		public override string ToString()
		{
			return "Layer3 next hop links";
		}

		private readonly MultiDictionary<IpAddress, NID> nodesByIp = new MultiDictionary<IpAddress, NID>();

		private INodeFactory nodeFactory;
		private readonly bool allowNewNodeGenerating;
	}
}
