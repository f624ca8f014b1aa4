using System;
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Actions.L3
{
	/// <summary>
	/// Builds a provider that adds the interface addresses known for an IP to every node reporting
	/// that IP.
	/// </summary>
	public static class InterfaceAddressListFeatureProvider
	{
		/// <summary>
		/// Groups every item's interface addresses under its IP; items sharing an IP have their
		/// addresses merged.
		/// </summary>
		public static IFeatureProvider CreateByIpAddressFeature<T>(IEnumerable<T> items, Func<T, IpAddress> addressGetFunc, Func<T, InterfaceAddressList> addressesFeature)
		{
			var ipToAddress = new MultiDictionary<IpAddress, InterfaceAddress>();

			foreach (T item in items)
			{
				IpAddress itemIP = addressGetFunc(item);
				InterfaceAddressList itemAddresses = addressesFeature(item);

				ipToAddress.AddRange(itemAddresses, it => itemIP, it => it);
			}

			return new FeatureProviderByIp(ipToAddress);
		}

		private class FeatureProviderByIp : IFeatureProvider
		{
			private readonly MultiDictionary<IpAddress, InterfaceAddress> ipToAddress;

			public FeatureProviderByIp(MultiDictionary<IpAddress, InterfaceAddress> ipToAddress)
			{
				this.ipToAddress = ipToAddress;
			}

			public bool AddFeatures(INode node)
			{
				// .Value expects every node to hold an IpAddressList; the list's own comment says
				// each node starts with an empty one.
				IpAddressList nodeIPs = node.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value;

				Maybe<InterfaceAddressList> addresses = node.GetFeature<InterfaceAddressList>(FeatureId.L3_AddressList);
				// A node without an address list gets a fresh one, which is stored only if
				// something was added to it.
				addresses = addresses.MakeIfNone(() => new InterfaceAddressList());

				bool changed = false;
				foreach (IpAddress nodeIP in nodeIPs)
				{
					IReadOnlySet<InterfaceAddress> additionalAddresses = ipToAddress.GetValuesForKey(nodeIP);
					if (additionalAddresses.AnyItems())
					{
						changed |= addresses.Value.AddRange(additionalAddresses);
					}
				}

				// Setting the feature is what attaches a list created just above to the node.
				if (changed)
				{
					node.SetFeature(addresses.Value);
				}

				// True only when AddRange reported a change for at least one of the node's IPs.
				return changed;
			}
		}
	}
}
