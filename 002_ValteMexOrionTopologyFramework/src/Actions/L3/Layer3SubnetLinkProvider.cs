/*
 * Links layer-3 nodes to the gateway routers of the subnets they belong to, and can create a
 * placeholder gateway node for a subnet that has none. Actualize records, for each filtered
 * subnet, which node IDs act as gateways and which are members. GetLinksToCurrentNodes and
 * GetNewNode then read that shared index, so a node only sees gateways recorded by earlier
 * Actualize calls. Initialize must run before either of them, since it supplies the node factory
 * used to resolve gateway IDs and create new nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Links;

namespace ValteMex.Orion.Topology.Framework.Actions.L3
{
	public sealed class Layer3SubnetLinkProvider : ILinkProvider, ITopologyPhaseActionInit
	{
		public static ILinkProvider Create()
		{
			// The default accepts every subnet and allows new gateway nodes.
			return new Layer3SubnetLinkProvider(it => true, true);
		}

		public static ILinkProvider Create(Func<Subnet, bool> subnetFilter, bool allowCreateNewNodes)
		{
			return new Layer3SubnetLinkProvider(subnetFilter, allowCreateNewNodes);
		}

		public bool CanGenerateNodes
		{
			get { return allowNewNodeGenerating; }
		}

		private Layer3SubnetLinkProvider(Func<Subnet, bool> subnetFilter, bool allowNewNodeGenerating)
		{
			this.subnetFilter = subnetFilter;
			this.allowNewNodeGenerating = allowNewNodeGenerating;
		}

		public void Actualize(INode nodeInfo)
		{
			Maybe<SubnetGateway> gateway = nodeInfo.GetFeature<SubnetGateway>(FeatureId.L3_SubnetGateway);
			if (gateway.HasValue)
			{
				// Each filtered subnet becomes a key with this node's ID as a value, so a subnet
				// with two gateways maps to both IDs.
				routersForSubnet.AddRange(gateway.Value.Where(subnetFilter), it => it, it => nodeInfo.Id);
			}
			Maybe<SubnetMembership> membership = nodeInfo.GetFeature<SubnetMembership>(FeatureId.L3_SubnetMembership);
			if (membership.HasValue)
			{
				nodesInSubnet.AddRange(membership.Value.Where(subnetFilter), it => it, it => nodeInfo.Id);
			}
		}

		public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
		{
			var result = new List<ILinkTo>();

			Maybe<SubnetMembership> membershipFeature = nodeInfo.GetFeature<SubnetMembership>(FeatureId.L3_SubnetMembership);

			if (membershipFeature.HasValue)
			{
				// Membership is not filtered here, but subnets rejected by the filter were never
				// added to routersForSubnet, so they find no gateways and produce no links.
				foreach (Subnet actualizedSubnet in membershipFeature.Value)
				{
					IReadOnlySet<NID> subnetGatewayIds = routersForSubnet.GetValuesForKey(actualizedSubnet);
					if (subnetGatewayIds.AnyItems())
					{
						// Keeps only gateways that have a next-hop link towards this subnet or
						// towards the zero subnet.
						var nodesWithNexthopsToGateway = subnetGatewayIds
							.Select(it => nodeFactory.GetNodeById(it))
							.Select(it => new { Router = it, Links = it.GetLinksOfType<Layer3NextHopFromLinkTo>() })
							.ToArray()
							.Where(it => it.Links.Any(link => link.TargetSubnet.IsEqual(actualizedSubnet) || link.TargetSubnet.IsZero()))
							.ToArray();

						NID selectedGatewayID;

						// Example: with gateways 7, 3 and 5 where only 5 has a matching next-hop
						// link, 5 is selected; if none had one, 3 would be chosen below.
						if (nodesWithNexthopsToGateway.AnyItems())
						{
							// if one node has many different nexthops only a smallest NID will be selected (example: 2 p2p links without ips)
							selectedGatewayID = nodesWithNexthopsToGateway.OrderBy(it => it.Router.Id).First().Router.Id;
						}
						else
						{
							// choose the gateway node with the least NID
							selectedGatewayID = subnetGatewayIds.Min();
						}

						if (selectedGatewayID != nodeInfo.Id) // don't create loopbacks from one node
						{
							// Each chosen gateway yields a pair: a direct link plus a link that
							// names the subnet.
							var foundGatewayLink = new Layer3DirectLinkTo(nodeInfo.Id, selectedGatewayID);
							var link = new Layer3SubnetLinkTo(nodeInfo.Id, selectedGatewayID, actualizedSubnet);

							result.Add(foundGatewayLink);
							result.Add(link);
						}
					}
				}
			}

			return result;
		}

		public Maybe<INode> GetNewNode(INode nodeInfo)
		{
			if (!allowNewNodeGenerating)
				return Maybe.None<INode>();
			Maybe<SubnetMembership> membership = nodeInfo.GetFeature<SubnetMembership>(FeatureId.L3_SubnetMembership);
			if (membership.IsNone || membership.Value.IsEmpty())
				return Maybe.None<INode>();
			// Only the first filtered subnet with no recorded gateway is used, so one call creates
			// at most one new node even if several subnets lack a router.
			Subnet routerLessSubnet = membership.Value
				.Where(subnetFilter)
				.Where(it => routersForSubnet.DoesNotContainKey(it))
				.FirstOrDefault();
			if (routerLessSubnet == null)
				return Maybe.None<INode>();

			INode newNode = nodeFactory.Create();
			// The new node holds that subnet in its gateway feature, so Actualize on it would
			// record it as that subnet's router.
			newNode.SetFeature(new SubnetGateway() {routerLessSubnet});

			return Maybe.Some(newNode);
		}

		/// <summary>
		/// Perform additional actualization of <paramref name="existingNode" />
		/// </summary>
		/// <param name="existingNode"></param>
		/// <param name="duplicate"></param>
		public void RejectDuplicate(INode existingNode, INode duplicate)
		{
			// The duplicate's own features are not read here.
			Actualize(existingNode);
		}

		public void Initialize(TopologyConfiguration configuration, ITopologyPhase parentPhase,
			TopologyPhaseContext phaseContext)
		{
			nodeFactory = configuration.NodeFactory;
		}

		/// <summary>
		/// Maps each subnet to its gateway node IDs; filled by Actualize and read by
		/// GetLinksToCurrentNodes and GetNewNode.
		/// </summary>
		private readonly MultiDictionary<Subnet, NID> routersForSubnet = new MultiDictionary<Subnet, NID>();
		private readonly MultiDictionary<Subnet, NID> nodesInSubnet = new MultiDictionary<Subnet, NID>();

		/// <summary>
		/// Null until Initialize runs.
		/// </summary>
		private INodeFactory nodeFactory;
		private readonly Func<Subnet, bool> subnetFilter;
		private readonly bool allowNewNodeGenerating;
	}
}
