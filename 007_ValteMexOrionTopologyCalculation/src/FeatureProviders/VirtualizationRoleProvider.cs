/*
 * Groups virtualization roles by IP address and returns a feature provider that attaches them to
 * matching topology nodes. CreateByIpAddress uses the two delegates to turn each item into an
 * address/role pair in a multi-valued map. For each node, the nested provider scans every pair and
 * adds matching roles to the node's VirtualizationDevice feature.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders
{
	public static class VirtualizationRoleProvider
	{
		public static IFeatureProvider CreateByIpAddress<T>(IEnumerable<T> items, Func<T, IpAddress> addressGetFunc, Func<T, VirtualizationRole> virtualizationFeatureGetFunc)
		{
			var map = new MultiDictionary<IpAddress, VirtualizationRole>();

			foreach (var item in items)
			{
				var address = addressGetFunc(item);

				var role = virtualizationFeatureGetFunc(item);

				// One address may hold several roles in the map.
				map.AddWithNullCheck(address, role);
			}

			return new VirtualizationRoleByNodeIp(map);
		}

		private class VirtualizationRoleByNodeIp : IFeatureProvider
		{
			private readonly MultiDictionary<IpAddress, VirtualizationRole> map;

			public VirtualizationRoleByNodeIp(MultiDictionary<IpAddress, VirtualizationRole> map)
			{
				this.map = map;
			}

			public bool AddFeatures(INode node)
			{
				bool result = false;

				// A node without this IP address list feature gets nothing, and the call returns
				// false.
				var nodeIpFeature = node.GetFeature<IpAddressList>(6);

				if (nodeIpFeature.HasValue)
				{
					// Every pair that matches any node address is used, so all roles for that node
					// are added in this call.
					foreach (var item in map.EnumeratePairs())
					{
						if (item.Value != null && nodeIpFeature.Value.Any(ip => ip.Equals(item.Key)))
						{
							// The feature is created on the first match and then read back, so
							// later matching pairs add to the same role list.
							if (!node.HasFeature(NtmKnownTopologyFeatures.VirtualizationDevice))
							{
								node.SetFeature(new VirtualizationDevice());
							}

							var virtualizationFeature = node.GetFeature<VirtualizationDevice>(NtmKnownTopologyFeatures.VirtualizationDevice);

							// A role equal to one already listed is not added again, so repeated
							// calls don't duplicate roles; result still becomes true.
							if(virtualizationFeature.Value.Roles.All(r => !r.Equals(item.Value)))
							{
								virtualizationFeature.Value.Roles.Add(item.Value);
							}

							result = true;
						}
					}
				}

				return result;
			}
		}
	}
}
