/*
 * Fills a node's InterfaceIndexMap, which pairs interface indexes with interface names, from
 * caller-supplied rows. Rows are looked up either by the node's IP addresses or by its NodeID.
 * Each factory turns every item into a FeatureItem holding a name and an index, keyed into a
 * MultiDictionary by the item's IP or NodeID. The matching provider gathers the items for the
 * node, adds them to its map keyed by IfIndex with IfName as the value, and stores the map back
 * only when AddRange reports a change. Both providers return false without touching the node when
 * nothing matches.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Actions.FeatureProviders
{
	public static class InterfaceIndexMapFeatureProvider
	{
		/// <summary>
		/// Immutable name/index pair. Equality and hashing cover both parts, so two rows with the
		/// same name and index count as one item in hash-based collections.
		/// </summary>
		private sealed class FeatureItem : IEquatable<FeatureItem>
		{
			public readonly IfName IfName;
			public readonly IfIndex IfIndex;

			public static FeatureItem Create(IfName ifName, IfIndex ifIndex)
			{
				// Returns null instead of a half-filled item when either part is missing, so the
				// factories hand null to AddWithNullCheck for incomplete rows.
				if(ifName == null || ifIndex == null) { return null; }
				return new FeatureItem(ifName,ifIndex);
			}

			private FeatureItem(IfName ifName, IfIndex ifIndex)
			{
				this.IfName = ifName;
				this.IfIndex = ifIndex;
			}

			public bool Equals(FeatureItem other)
			{
				if(other == null) { return false; }
				return IfName.IsEqual(other.IfName) && IfIndex.IsEqual(other.IfIndex);
			}

			public override bool Equals(object obj)
			{
				return Equals(obj as FeatureItem);
			}

			public override int GetHashCode()
			{
				// The shift binds tighter than XOR, so the index hash moves 16 bits left first.
				// Name hash 5 with index hash 3 gives 5 ^ 196608 = 196613, while name 3 with index
				// 5 gives 327683.
				return IfName.GetHashCode() ^ IfIndex.GetHashCode() << 16;
			}
		}

		private sealed class InterfaceIndexMapByIpAddress : IFeatureProvider
		{
			private readonly MultiDictionary<IpAddress, FeatureItem> ipToFeature;

			public InterfaceIndexMapByIpAddress(MultiDictionary<IpAddress, FeatureItem> ipToFeature)
			{
				this.ipToFeature = ipToFeature;
			}

			public bool AddFeatures(INode node)
			{
				var ipAddresses = node.GetFeature<IpAddressList>().Value;
				// Items for all of the node's IPs are merged before the map is touched.
				var fromNode = ipToFeature.GetDistinctValuesForSourceKeys(ipAddresses);
				if(fromNode.Count == 0) { return false;}

				var indexMap = node.GetFeature<InterfaceIndexMap>();
				// An absent map becomes an empty one so AddRange has a target; each item is keyed
				// by IfIndex with IfName as the value.
				indexMap = indexMap.MakeIfNone();
				bool modified = indexMap.Value.AddRange(fromNode, it=>it.IfIndex, it=>it.IfName);

				if(modified)
				{
					node.SetFeature(indexMap.Value);
				}

				return modified;
			}
		}

		private sealed class InterfaceIndexMapByNodeID : IFeatureProvider
		{
			private readonly MultiDictionary<NodeID, FeatureItem> idToFeature;

			public InterfaceIndexMapByNodeID(MultiDictionary<NodeID, FeatureItem> idToFeature)
			{
				this.idToFeature = idToFeature;
			}

			public bool AddFeatures(INode node)
			{
				var nodeId = node.GetFeature<NodeID>();
				// A node without a NodeID cannot be looked up and reports no change.
				if (nodeId.IsNone) { return false; }
				var fromNode = idToFeature.GetValuesForKey(nodeId.Value);
				if (fromNode.Count == 0) { return false; }

				var indexMap = node.GetFeature<InterfaceIndexMap>();
				indexMap = indexMap.MakeIfNone();
				bool modified = indexMap.Value.AddRange(fromNode, it => it.IfIndex, it => it.IfName);

				if (modified)
				{
					node.SetFeature(indexMap.Value);
				}

				return modified;
			}
		}

		public static IFeatureProvider CreateByIpAddress<T>(
			IEnumerable<T> items,
			Func<T, IpAddress> getIpFunc,
			Func<T, IfName> getIfNameFunc,
			Func<T, IfIndex> getIfIndexFunc
			)
		{
			// Rows that share an IP accumulate as several items under that key.
			var ipToFeature = new MultiDictionary<IpAddress, FeatureItem>();
			foreach (var item in items)
			{
				var ip = getIpFunc(item);
				var ifName = getIfNameFunc(item);
				var ifIndex = getIfIndexFunc(item);
				var featItem = FeatureItem.Create(ifName,ifIndex);
				ipToFeature.AddWithNullCheck(ip, featItem);
			}
			return new InterfaceIndexMapByIpAddress(ipToFeature);

		}
		public static IFeatureProvider CreateByNodeId<T>(
			IEnumerable<T> items,
			Func<T, NodeID> getNodeIdFunc,
			Func<T, IfName> getIfNameFunc,
			Func<T, IfIndex> getIfIndexFunc
			)
		{
			// Rows that share a NodeID accumulate under that key the same way.
			var idToFeature = new MultiDictionary<NodeID, FeatureItem>();
			foreach (var item in items)
			{
				var id = getNodeIdFunc(item);
				var ifName = getIfNameFunc(item);
				var ifIndex = getIfIndexFunc(item);
				var featItem = FeatureItem.Create(ifName, ifIndex);
				idToFeature.AddWithNullCheck(id, featItem);
			}
			return new InterfaceIndexMapByNodeID(idToFeature);

		}
	}
}
