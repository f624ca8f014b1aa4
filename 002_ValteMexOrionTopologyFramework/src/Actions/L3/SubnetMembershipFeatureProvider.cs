/*
 * Derives the subnets a node belongs to from its interface addresses and merges them into its
 * subnet membership set. The node is written back and true returned only when at least one subnet
 * was new, so repeated runs on an unchanged node return false.
 */
using System.Linq;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Actions.L3
{
    public sealed class SubnetMembershipFeatureProvider : IFeatureProvider
	{
		/// <summary>
		/// Create subnet membership feature based on L3 network interface addresses
		/// </summary>
		public static IFeatureProvider CreateFromInterfaceAddressList()
		{
			return new SubnetMembershipFeatureProvider();
		}

		private SubnetMembershipFeatureProvider()
		{
		}

		public bool AddFeatures(INode node)
		{
			var ifAddresses = node.GetFeature<InterfaceAddressList>(FeatureId.L3_AddressList);
			if (ifAddresses.IsNone || ifAddresses.Value.IsEmpty())
			{
				return false;
			}

			var membershipFeature = node.GetFeature<SubnetMembership>(FeatureId.L3_SubnetMembership);
			// A missing membership feature starts empty, so the first run with any address creates
			// it.
			membershipFeature = membershipFeature.MakeIfNone(() => new SubnetMembership());

			// Each address maps to its subnet, and the set's AddRange decides what counts as new.
			var subnets = from add in ifAddresses.Value
				select add.GetSubnet();

			bool changed = membershipFeature.Value.AddRange(subnets);

			if (changed)
			{
				node.SetFeature(membershipFeature.Value);
				return true;
			}

			return false;
		}
    }
}
