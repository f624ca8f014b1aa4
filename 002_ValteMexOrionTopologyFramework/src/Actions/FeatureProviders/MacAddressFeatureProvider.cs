using System;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using System.Collections.Generic;
using log = ValteMex.Logging.Log;
namespace ValteMex.Orion.Topology.Framework.Actions.FeatureProviders
{
    /// <summary>
    /// Static factory that builds a provider adding MAC addresses to nodes from records keyed by
    /// node ID.
    /// </summary>
    public static class MacAddressFeatureProvider
    {
        private static readonly ValteMex.Logging.Log log = new ValteMex.Logging.Log();

        /// <summary>
        /// Takes an enumerable and creates a feature providers retrieving a mac address from the list by a given ID
        /// </summary>
        /// <typeparam name="T">Arbitrary type enumerable</typeparam>
        /// <param name="getNodeIdFunc">function providing nodeid and given item</param>
        /// <param name="getMacFunc">function providing mac address and given item</param>
        /// <param name="items">items to process</param>
        /// <returns>feature provider that adds mac features from the given collection</returns>
        public static IFeatureProvider CreateByNodeId<T>(IEnumerable<T> items,
            Func<T, NodeID> getNodeIdFunc,
            Func<T, MacAddress> getMacFunc
        )
        {
            // One node ID can map to several MAC addresses, so every MAC found for a node is kept.
            var nodeToMac = new MultiDictionary<NodeID, MacAddress>();
            foreach (var item in items)
            {
                var nodeID = getNodeIdFunc(item);
                var mac = getMacFunc(item);
                // Records whose node ID or MAC is missing are handed to the null-checking add
                // instead of being filtered here.
                nodeToMac.AddWithNullCheck(nodeID, mac);
            }

            var byNodeId = new MacAddressByNodeId(nodeToMac);
            return byNodeId;
        }

        /// <summary>
        /// Adds every MAC address recorded for the node's ID to its MacAddressList.
        /// </summary>
        private sealed class MacAddressByNodeId : IFeatureProvider
        {
            private readonly MultiDictionary<NodeID, MacAddress> nodeToMac;
            public MacAddressByNodeId(MultiDictionary<NodeID, MacAddress> nodeToMac)
            {
                this.nodeToMac = nodeToMac;
            }
            /// <summary>
            /// Add the MacAddressList based on properly initialized member MultiDictionary.
            /// </summary>
            /// <param name="node">node to add features to</param>
            public bool AddFeatures(INode node)
            {
                bool nodeChanged = false;
                var nodeId = node.GetFeature<NodeID>();
                var macList = node.GetFeature<MacAddressList>().Value;
                // Nodes with no NodeID are left untouched and the method returns false.
                if (nodeId.HasValue)
                {
                    var macs = nodeToMac.GetValuesForKey(nodeId.Value);
                    // AddRange reports true only when at least one MAC was not already present.
                    nodeChanged |= ((IAppendOnlyHashSet<MacAddress>)macList).AddRange(macs);
                }
                return nodeChanged;
            }

        }
    }
}
