using System;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using System.Collections.Generic;


namespace ValteMex.Orion.Topology.Framework.Actions.FeatureProviders
{
    /// <summary>
    /// Builds providers that fill a node's PhysicalAddressMap with MAC to interface index rows,
    /// found either through the node's IP addresses or through its NodeID.
    /// </summary>
    public static class PhysicalAddressMapFeatureProvider
    {
        /// <summary>
        /// Takes an enumerable and creates a feature provider which uses it to retrieve Mac to IfIndex rows from it and 
        /// adds them to a PhysicalInterfaceMap feature, which is the created, if node does not have it already assigned, 
        /// based on the IpAdrress list node's feature that it also adds if the node doesn't have one yet.
        /// </summary>
        /// <typeparam name="T">Type of item in the IEnumerable</typeparam>
        /// <param name="items">IEnumerable of items, where each item will be used to add Mac to IfIndex rows</param>
        /// <param name="getIpFunc">function providing bridge IP address based on an item in the Ienumerable</param>
        /// <param name="getIfMacFunc">function providing IfMac based on an item in the Ienumerable</param>
        /// <param name="getIfIndexFunc">function providing IfIndex based on an item in the Ienumerable</param>
        /// <returns>feature provider that adds mac features from the given collection</returns>
        public static IFeatureProvider CreateByIpAddress<T>(IEnumerable<T> items,
            Func<T, IpAddress> getIpFunc,
            Func<T, MacAddress> getIfMacFunc ,
            Func<T, IfIndex> getIfIndexFunc)
        {
            // A bridge IP can carry many rows, one per interface, so each IP keeps a set of MAC
            // and interface index pairs.
            var bridgeIpToMacToIndex = new MultiDictionary<IpAddress, FeatureItem>();
            //prepare dictionary
            foreach (var item in items)
            {
                var ip = getIpFunc(item);
                var ifMac = getIfMacFunc(item);
                var ifIndex = getIfIndexFunc(item);
                // Create returns null when the MAC or interface index is missing, and such a row
                // is then left to the null-checking add.
                var feature = FeatureItem.Create(ifMac, ifIndex);
                
                bridgeIpToMacToIndex.AddWithNullCheck(ip, feature);
            }


            return new PhysicalAddressMapByIpAddress(bridgeIpToMacToIndex);
        }


        /// <summary>
        /// Takes an enumerable and creates a feature provider which uses it to retrieve Mac to IfIndex rows from it and 
        /// adds them to a PhysicalInterfaceMap feature, which is the created, if node does not have it already assigned, 
        /// based on the IpAdrress list node's feature that it also adds if the node doesn't have one yet.
        /// </summary>
        /// <typeparam name="T">Type of item in the IEnumerable</typeparam>
        /// <param name="items">IEnumerable of items, where each item will be used to add Mac to IfIndex rows</param>
        /// <param name="getNodeIdFunc">function providing nodeID based on an item in the Ienumerable</param>
        /// <param name="getIfMacFunc">function providing IfMac based on an item in the Ienumerable</param>
        /// <param name="getIfIndexFunc">function providing IfIndex based on an item in the Ienumerable</param>
        /// <returns>feature provider that adds mac features from the given collection</returns>
        public static IFeatureProvider CreateByNodeId<T>(IEnumerable<T> items,
            Func<T, NodeID> getNodeIdFunc,
            Func<T, MacAddress> getIfMacFunc, 
            Func<T, IfIndex> getIfIndexFunc)
        {
            // Same layout as the IP-keyed map, but rows are grouped by NodeID.
            var nodeIdToMacToIndex = new MultiDictionary<NodeID, FeatureItem>();
            //prepare dictionary
            foreach (var item in items)
            {
                var nodeId = getNodeIdFunc(item);
                var ifMac = getIfMacFunc(item);
                var ifIndex = getIfIndexFunc(item);
                var feature = FeatureItem.Create(ifMac, ifIndex);
                
                nodeIdToMacToIndex.AddWithNullCheck(nodeId, feature);
            }
            return new PhysicalAddressMapByNodeID(nodeIdToMacToIndex);
        }


        /// <summary>
        /// Looks up rows for every IP the node currently has and merges them into its
        /// PhysicalAddressMap.
        /// </summary>
        private sealed class PhysicalAddressMapByIpAddress : IFeatureProvider
        {
            private readonly MultiDictionary<IpAddress, FeatureItem> ipToFeature;
            public PhysicalAddressMapByIpAddress(MultiDictionary<IpAddress, FeatureItem> ipToFeature)
            {
                this.ipToFeature = ipToFeature;
            }
            /// <inheritdoc/>
            public bool AddFeatures(INode node)
            {
                var ipAddressList = node.GetFeature<IpAddressList>().Value;
                // Rows are made distinct because two IPs of one node can list the same interface
                // row.
                var rows = ipToFeature.GetDistinctValuesForSourceKeys(ipAddressList);
                // Returning before the map is fetched means a node with no matching rows never
                // gets an empty map created.
                if (rows.Count == 0)
                {
                    return false;
                }
                var map = node.GetFeature<PhysicalAddressMap>();
                // MakeIfNone makes a map when the node has none, which is why the result must be
                // written back below.
                map = map.MakeIfNone();
                // The key selector is the interface index and the value is the MAC address.
                bool changed = map.Value.AddRange(rows, it=> it.IfIndex, it=> it.MacAddress);

                if (changed)
                {
                    // The map is stored only when it gained rows, so a new but unchanged map is
                    // never attached to the node.
                    node.SetFeature(map.Value);
                }
                return changed;
            }
        }

        /// <summary>
        /// Same merge as the IP-keyed provider, but rows are found through the node's NodeID.
        /// </summary>
        private sealed class PhysicalAddressMapByNodeID : IFeatureProvider
        {
            private readonly MultiDictionary<NodeID, FeatureItem> idToFeature;
            public PhysicalAddressMapByNodeID(MultiDictionary<NodeID, FeatureItem> idToFeature)
            {
                this.idToFeature = idToFeature;
            }
            /// <inheritdoc/>
            public bool AddFeatures(INode node)
            {
                var nodeId = node.GetFeature<NodeID>();
                // A node without a NodeID cannot match any row and is reported as unchanged.
                if (nodeId.IsNone)
                {
                    return false;
                }
                var rows = idToFeature.GetValuesForKey(nodeId.Value);
                // No rows means nothing to merge, so no map is created for this node.
                if (rows.Count == 0)
                {
                    return false;
                }
                var map = node.GetFeature<PhysicalAddressMap>();
                map = map.MakeIfNone();
                bool changed = map.Value.AddRange(rows, it=> it.IfIndex, it=> it.MacAddress);

                if (changed)
                {
                    node.SetFeature(map.Value);
                }
                return changed;
            }
        }

        /// <summary>
        /// One MAC to interface index row; equality and hashing let rows be merged without
        /// duplicates.
        /// </summary>
        private sealed class FeatureItem: IEquatable<FeatureItem>
        {
            public readonly MacAddress MacAddress;
            public readonly IfIndex IfIndex;

            public static FeatureItem Create(MacAddress ifMac, IfIndex ifIndex)
            {
                // Both parts are required; a row missing either becomes null rather than a partial
                // entry.
                if (ifMac == null || ifIndex == null)
                    return null;

                return new FeatureItem(ifMac, ifIndex);
            }

            private FeatureItem(MacAddress ifMac, IfIndex ifIndex)
            {
                MacAddress = ifMac;
                IfIndex = ifIndex;
            }

            #region IEquatable implementation
            public bool Equals(FeatureItem other)
            {
                if (other == null)
                    return false;
                // Both fields are never null, because Create is the only way to build an item.
                return MacAddress.IsEqual(other.MacAddress) && IfIndex.IsEqual(other.IfIndex);
            }
            #endregion
            public override bool Equals(object obj)
            {
                return this.Equals(obj as FeatureItem);
            }

            public override int GetHashCode()
            {
                // Shifting the interface index hash 16 bits apart from the MAC hash stops pairs of
                // equal hashes cancelling to zero in the XOR.
                return MacAddress.GetHashCode() ^ (IfIndex.GetHashCode() << 16);
            }
        }
    }

}
