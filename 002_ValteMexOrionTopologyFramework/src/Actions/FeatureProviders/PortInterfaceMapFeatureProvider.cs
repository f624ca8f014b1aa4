using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Actions.FeatureProviders
{
    /// <summary>
    /// Builds providers that fill a node's PortInterfaceMap with port to interface index rows,
    /// found either through the node's IP addresses or through its NodeID.
    /// </summary>
    public static class PortInterfaceMapFeatureProvider
    {
        /// <summary>
        /// Takes an enumerable and creates a feature provider which uses it to retrieve Port to IfIndex rows from it and 
        /// adds them to a PortInterfaceMap feature, which is the created, if node does not have it already assigned, 
        /// based on the IpAddress list node's feature that it also adds if the node doesn't have one yet.
        /// </summary>
        /// <typeparam name="T">Type of item in the IEnumerable</typeparam>
        /// <param name="items">IEnumerable of items, where each item will be used to add Port to IfIndex rows</param>
        /// <param name="getIpFunc">function providing bridge IP address based on an item in the Ienumerable</param>
        /// <param name="getPortFunc">function providing PortID based on an item in the Ienumerable</param>
        /// <param name="getIfIndexFunc">function providing IfIndex based on an item in the Ienumerable</param>
        /// <returns>feature provider that adds port features from the given collection</returns>
        public static IFeatureProvider CreateByIpAddress<T>(IEnumerable<T> items,
            Func<T, IpAddress> getIpFunc,
            Func<T, PortID> getPortFunc,
            Func<T, IfIndex> getIfIndexFunc)
        {
            // A bridge IP can report many ports, so each IP keeps a set of port and interface
            // index pairs.
            var bridgeIpToPortToIndex = new MultiDictionary<IpAddress, FeatureItem>();
            //prepare dictionary
            foreach (var item in items)
            {
                var ip = getIpFunc(item);
                var port = getPortFunc(item);
                var ifIndex = getIfIndexFunc(item);
                // Create returns null when the port or interface index is missing, and such a row
                // is then left to the null-checking add.
                var feature = FeatureItem.Create(port, ifIndex);

                bridgeIpToPortToIndex.AddWithNullCheck(ip, feature);
            }


            return new PortInterfaceMapByIpAddress(bridgeIpToPortToIndex);
        }

        /// <summary>
        /// Takes an enumerable and creates a feature provider which uses it to retrieve Port to IfIndex rows from it and 
        /// adds them to a PortInterfaceMap feature, which is the created, if node does not have it already assigned, 
        /// based on the IpAddress list node's feature that it also adds if the node doesn't have one yet.
        /// </summary>
        /// <typeparam name="T">Type of item in the IEnumerable</typeparam>
        /// <param name="items">IEnumerable of items, where each item will be used to add Port to IfIndex rows</param>
        /// <param name="getNodeIdFunc">function providing NodeID based on an item in the Ienumerable</param>
        /// <param name="getPortFunc">function providing PortID based on an item in the Ienumerable</param>
        /// <param name="getIfIndexFunc">function providing IfIndex based on an item in the Ienumerable</param>
        /// <returns>feature provider that adds port features from the given collection</returns>
        public static IFeatureProvider CreateByNodeId<T>(IEnumerable<T> items,
            Func<T, NodeID> getNodeIdFunc,
            Func<T, PortID> getPortFunc,
            Func<T, IfIndex> getIfIndexFunc)
        {
            // Same layout as the IP-keyed map, but rows are grouped by NodeID.
            var nodeIdToPortToIndex = new MultiDictionary<NodeID, FeatureItem>();

            //prepare dictionary
            foreach (var item in items)
            {
                var nodeId = getNodeIdFunc(item);
                var port = getPortFunc(item);
                var ifIndex = getIfIndexFunc(item);
                var feature = FeatureItem.Create(port, ifIndex);

                nodeIdToPortToIndex.AddWithNullCheck(nodeId, feature);
            }

            return new PortInterfaceMapByNodeID(nodeIdToPortToIndex);
        }




        /// <summary>
        /// Looks up rows for every IP the node currently has and merges them into its
        /// PortInterfaceMap.
        /// </summary>
        private sealed class PortInterfaceMapByIpAddress : IFeatureProvider
        {
            private readonly MultiDictionary<IpAddress, FeatureItem> ipToFeature;
            public PortInterfaceMapByIpAddress(MultiDictionary<IpAddress, FeatureItem> ipToFeature)
            {
                this.ipToFeature = ipToFeature;
            }
            /// <inheritdoc/>
            public bool AddFeatures(INode node)
            {
                var ipAddressList = node.GetFeature<IpAddressList>().Value;
                // Rows are made distinct because two IPs of one node can list the same port row.
                var rows = ipToFeature.GetDistinctValuesForSourceKeys(ipAddressList);
                // Returning early means a node with no matching rows never gets an empty map
                // created.
                if (rows.Count == 0)
                {
                    return false;
                }
                var map = node.GetFeature<PortInterfaceMap>();
                map = map.MakeIfNone();
                // Here the port is the key and the interface index the value, the reverse of the
                // physical address map, where the index is the key.
                bool changed = map.Value.AddRange(rows, it => it.Port, it => it.IfIndex);

                if (changed)
                {
                    // The map is written back only when rows were added, so a new unchanged map is
                    // never attached.
                    node.SetFeature(map.Value);
                }
                return changed;
            }
        }

        /// <summary>
        /// Same merge as the IP-keyed provider, but rows are found through the node's NodeID.
        /// </summary>
        private sealed class PortInterfaceMapByNodeID : IFeatureProvider
        {
            private readonly MultiDictionary<NodeID, FeatureItem> idToFeature;
            public PortInterfaceMapByNodeID(MultiDictionary<NodeID, FeatureItem> idToFeature)
            {
                this.idToFeature = idToFeature;
            }
            /// <inheritdoc/>
            public bool AddFeatures(INode node)
            {
                var nodeId = node.GetFeature<NodeID>();
                // Without a NodeID the node cannot match any row and is reported as unchanged.
                if (nodeId.IsNone)
                {
                    return false;
                }
                var rows = idToFeature.GetValuesForKey(nodeId.Value);
                // Nothing to merge, so no map is created for this node.
                if (rows.Count == 0)
                {
                    return false;
                }
                var map = node.GetFeature<PortInterfaceMap>();
                map = map.MakeIfNone();
                bool changed = map.Value.AddRange(rows, it => it.Port, it => it.IfIndex);

                if (changed)
                {
                    node.SetFeature(map.Value);
                }
                return changed;
            }
        }

        /// <summary>
        /// One port to interface index row; equality and hashing let rows be merged without
        /// duplicates.
        /// </summary>
        private sealed class FeatureItem : IEquatable<FeatureItem>
        {
            public readonly PortID Port;
            public readonly IfIndex IfIndex;

            public static FeatureItem Create(PortID port, IfIndex ifIndex)
            {
                // Both parts are required; a row missing either becomes null rather than a partial
                // entry.
                if (port == null || ifIndex == null)
                    return null;

                return new FeatureItem(port, ifIndex);
            }

            private FeatureItem(PortID port, IfIndex ifIndex)
            {
                Port = port;
                IfIndex = ifIndex;
            }

            #region IEquatable implementation
            public bool Equals(FeatureItem other)
            {
                if (other == null)
                    return false;
                // Both fields are never null, because the private constructor is reached only
                // through Create.
                return Port.IsEqual(other.Port) && IfIndex.IsEqual(other.IfIndex);
            }
            #endregion
            public override bool Equals(object obj)
            {
                return this.Equals(obj as FeatureItem);
            }

            public override int GetHashCode()
            {
                // Shifting the interface index hash 16 bits keeps it from cancelling the port hash
                // in the XOR.
                return Port.GetHashCode() ^ (IfIndex.GetHashCode() << 16);
            }
        }
    }

}
