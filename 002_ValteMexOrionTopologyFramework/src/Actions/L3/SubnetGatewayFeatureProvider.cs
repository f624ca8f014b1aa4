/*
 * Marks a node as gateway for every subnet reached through a local route in its route table. It
 * returns false without touching the node when there is no route table, no local route, or every
 * such subnet is already listed.
 */
using System.Linq;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Actions.L3
{
    public sealed class SubnetGatewayFeatureProvider : IFeatureProvider
	{
		/// <summary>
		/// For each local route add its target subnet to the subnet gateway feature
		/// </summary>
		public static IFeatureProvider CreateFromRouteTableEntryList()
		{
			return new SubnetGatewayFeatureProvider();
		}

		private SubnetGatewayFeatureProvider()
		{
		}

		public bool AddFeatures(INode node)
		{
			var routes = node.GetFeature<RouteTableEntryList>(FeatureId.L3_RouteTable);
			if (routes.IsNone || routes.Value.IsEmpty())
			{
				return false;
			}

			// This deferred query is enumerated once by IsEmpty and again by AddRange.
			var gateways = from route in routes.Value
				where route.IsLocal
				select route.TargetSubnet;

			if (gateways.IsEmpty())
			{
				return false;
			}

			var gatewaysSet = node.GetFeature<SubnetGateway>(FeatureId.L3_SubnetGateway);
			// An existing gateway set is extended rather than replaced.
			gatewaysSet = gatewaysSet.MakeIfNone(() => new SubnetGateway());

			bool changed = gatewaysSet.Value.AddRange(gateways);

			if (changed)
			{
				node.SetFeature(gatewaysSet.Value);
				return true;
			}

			return false;
		}
	}
}
