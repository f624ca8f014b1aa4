/*
 * Builds feature providers that attach pre-collected route table entries to nodes, matched either
 * by node ID or by any of the node's IP addresses. Each factory runs once over the items, grouping
 * every item's entries under the key that item yields. The returned provider then merges a node's
 * group into that node's route table and reports whether anything new was added.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Actions.L3
{
	public static class RouteTableEntryListFeatureProvider
	{
		public static IFeatureProvider CreateByNodeIdFeature<T>(IEnumerable<T> items, Func<T, NodeID> addressGetFunc, Func<T, RouteTableEntryList> routeFeature)
		{
			var nodeIdToEntry = new MultiDictionary<NodeID, RouteTableEntry>();

			foreach (T item in items)
			{
				NodeID itemNodeId = addressGetFunc(item);
				RouteTableEntryList itemRouteFeature = routeFeature(item);

				// Every entry in the item's list goes under the same key, and two items with equal
				// keys pool their entries.
				nodeIdToEntry.AddRange(itemRouteFeature, it => itemNodeId, it => it);
			}

			return new FeatureProviderByNodeID(nodeIdToEntry);
		}

		public static IFeatureProvider CreateByIpAddressFeature<T>(IEnumerable<T> items, Func<T, IpAddress> addressGetFunc, Func<T, RouteTableEntryList> routeFeature)
		{
			var ipToEntry = new MultiDictionary<IpAddress, RouteTableEntry>();

			foreach (T item in items)
			{
				IpAddress itemIP = addressGetFunc(item);
				RouteTableEntryList itemRouteFeature = routeFeature(item);

				ipToEntry.AddRange(itemRouteFeature, it => itemIP, it => it);
			}

			return new FeatureProviderByIp(ipToEntry);
		}

		private class FeatureProviderByNodeID : IFeatureProvider
		{
			private readonly MultiDictionary<NodeID, RouteTableEntry> nodeIdToEntry;

			public FeatureProviderByNodeID(MultiDictionary<NodeID, RouteTableEntry> nodeIdToEntry)
			{
				this.nodeIdToEntry = nodeIdToEntry;
			}

			public bool AddFeatures(INode node)
			{
				// Nodes without a NodeID feature cannot be matched and are left unchanged.
				Maybe<NodeID> nodeId = node.GetFeature<NodeID>(FeatureId.NodeID);
				if (nodeId.IsNone)
				{
					return false;
				}

				Maybe<RouteTableEntryList> routes = node.GetFeature<RouteTableEntryList>(FeatureId.L3_RouteTable);
				// A node with no route table gets a new empty one, but it is only stored if
				// entries are actually added.
				routes = routes.MakeIfNone(() => new RouteTableEntryList());

				bool changed = false;
				IReadOnlySet<RouteTableEntry> additionalRoutes = nodeIdToEntry.GetValuesForKey(nodeId.Value);
				changed |= routes.Value.AddRange(additionalRoutes);

				if (changed)
				{
					// The feature is stored only when the merge added entries, matching the
					// returned flag.
					node.SetFeature(routes.Value);
				}

				return changed;
			}
		}

		private class FeatureProviderByIp : IFeatureProvider
		{
			private readonly MultiDictionary<IpAddress, RouteTableEntry> ipToEntry;

			public FeatureProviderByIp(MultiDictionary<IpAddress, RouteTableEntry> ipToEntry)
			{
				this.ipToEntry = ipToEntry;
			}

			public bool AddFeatures(INode node)
			{
				IpAddressList nodeIPs = node.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value;

				Maybe<RouteTableEntryList> routes = node.GetFeature<RouteTableEntryList>(FeatureId.L3_RouteTable);
				routes = routes.MakeIfNone(() => new RouteTableEntryList());

				bool changed = false;
				// Entries for all of the node's addresses merge into one table, and changed stays
				// true once any address contributes something new; for two IPs where only the
				// second brings new entries, the result is still true.
				foreach (IpAddress nodeIP in nodeIPs)
				{
					IReadOnlySet<RouteTableEntry> additionalRoutes = ipToEntry.GetValuesForKey(nodeIP);
					if (additionalRoutes.AnyItems())
					{
						changed |= routes.Value.AddRange(additionalRoutes);
					}
				}

				if (changed)
				{
					node.SetFeature(routes.Value);
				}

				return changed;
			}
		}
	}
}
