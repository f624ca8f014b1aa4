/*
 * Builds lookup tables from any sequence of items, using getter functions supplied by the caller,
 * and wraps them in feature providers that add STP bridge ids to a node from its MAC addresses, IP
 * addresses or node id. The MAC and IP providers use bidirectional maps, so after adding bridge
 * ids they also look back from the node's full bridge-id list and add the addresses mapped to
 * those ids. The node-id provider only adds bridge ids. Each AddFeatures returns whether it
 * changed anything, and the bridge-id list is stored back on the node only when it gained entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Actions.FeatureProviders
{
    public static class StpBridgeIdFeatureProvider
    {
        private static readonly Log log = new Log();
        public static IFeatureProvider CreateByMacAddress<T>(IEnumerable<T> items, Func<T, MacAddress> getMacFunc, Func<T, StpBridgeID> getBridgeIdFunc)
        {
            var macToBridgeIDs = new BidirectionalMap<MacAddress, StpBridgeID>();
            foreach (var item in items)
            {
                var mac = getMacFunc(item);
                var bridgeID = getBridgeIdFunc(item);
                // The pair goes in through the map's null-checking add.
                macToBridgeIDs.AddSrcToDestWithNullCheck(mac, bridgeID);
            }
            return new StpBridgeIdByMac(macToBridgeIDs);
        }

        public static IFeatureProvider CreateByIpAddress<T>(IEnumerable<T> items, Func<T, IpAddress> getIpFunc,
            Func<T, StpBridgeID> getBridgeIdFunc)
        {
            var ipToBridgeIds = new BidirectionalMap<IpAddress, StpBridgeID>();
            foreach (var item in items)
            {
                var ip = getIpFunc(item);
                var bridgeID = getBridgeIdFunc(item);
                ipToBridgeIds.AddSrcToDestWithNullCheck(ip, bridgeID);
            }
            return new StpBridgeIdByIpAddress(ipToBridgeIds);
        }

        public static IFeatureProvider CreateByNodeId<T>(IEnumerable<T> items, Func<T, NodeID> getNodeIdFunc,
            Func<T, StpBridgeID> getBridgeIdFunc)
        {
            var idToBridgeId = new MultiDictionary<NodeID, StpBridgeID>();
            foreach (var item in items)
            {
                var id = getNodeIdFunc(item);
                var bridgeID = getBridgeIdFunc(item);
                // Pairs missing either value are skipped, and one node id can collect several
                // bridge ids.
                if (id.IsNotNull() && bridgeID.IsNotNull()) idToBridgeId.Add(id, bridgeID);
            }
            return new StpBridgeIdByNodeID(idToBridgeId);
        }

        private sealed class StpBridgeIdByMac : IFeatureProvider
        {
            private readonly BidirectionalMap<MacAddress, StpBridgeID> macToBridge;

            public StpBridgeIdByMac(BidirectionalMap<MacAddress, StpBridgeID> macToBridge)
            {
                this.macToBridge = macToBridge;
            }

            public bool AddFeatures(INode node)
            {
                var modified = false;
                MacAddressList macAddresses = node.GetFeature(FeatureID.MAC_ADDRESS_LIST).Value;
                // Gathers the distinct bridge ids mapped from any of the node's MAC addresses.
                var stpBridgeIdsFromMac = macToBridge.GetDistinctValuesForSourceKeys(macAddresses);

                var bridgeIdsMaybe = node.GetFeature(FeatureID.STP_BRIDGE_ID_LIST);
                // A node with no bridge-id list gets one from MakeIfNone, so the code that follows
                // always has a list to add to.
                StpBridgeIDList bridgeIds = bridgeIdsMaybe.MakeIfNone().Value;
                modified |= bridgeIds.AddRange(stpBridgeIdsFromMac);
                // Only the bridge-id step has touched modified so far, so the list is written back
                // only when it gained new ids.
                if (modified)
                {
                    node.SetFeature(bridgeIds);
                }
                // The reverse lookup uses every bridge id the node now has, including ones it
                // already held, so its MAC list can grow even when no bridge id was added.
                var additionalMacs = macToBridge.GetValuesForDestinationKeys(bridgeIds);
                modified |= macAddresses.AddRange(additionalMacs);
                return modified;
            }
        }

        private sealed class StpBridgeIdByIpAddress : IFeatureProvider
        {
            private readonly BidirectionalMap<IpAddress, StpBridgeID> ipToBridge;

            public StpBridgeIdByIpAddress(BidirectionalMap<IpAddress, StpBridgeID> ipToBridge)
            {
                this.ipToBridge = ipToBridge;
            }

            public bool AddFeatures(INode node)
            {
                bool modified = false;
                IpAddressList ipAddresses = node.GetFeature(FeatureID.IP_ADDRESS_LIST).Value;
                // Gathers the distinct bridge ids mapped from any of the node's IP addresses.
                IReadOnlySet<StpBridgeID> stpBridgeIdsFromIp = ipToBridge.GetDistinctValuesForSourceKeys(ipAddresses);

                var bridgeIdsMaybe = node.GetFeature(FeatureID.STP_BRIDGE_ID_LIST);
                StpBridgeIDList bridgeIds = bridgeIdsMaybe.MakeIfNone().Value;
                modified |= bridgeIds.AddRange(stpBridgeIdsFromIp);
                if (modified)
                {
                    node.SetFeature(bridgeIds);
                }


                MacAddressList macAddresses = node.GetFeature(FeatureID.MAC_ADDRESS_LIST).Value;
                // The MAC taken from each bridge id found through the node's IPs is added; bridge
                // ids the node already had contribute none here.
                modified |= macAddresses.AddRange(stpBridgeIdsFromIp.Select(it => it.GetMac()));
                // Despite the variable name, this reverse lookup returns IP addresses mapped to
                // any of the node's bridge ids, and they are added to its IP list.
                var additionalMacs = ipToBridge.GetValuesForDestinationKeys(bridgeIds);
                modified |= ipAddresses.AddRange(additionalMacs);
                return modified;
            }
        }

        private sealed class StpBridgeIdByNodeID : IFeatureProvider
        {
            private readonly MultiDictionary<NodeID, StpBridgeID> idToBridgeId;

            public StpBridgeIdByNodeID(MultiDictionary<NodeID, StpBridgeID> idToBridgeId) 
            {
                this.idToBridgeId = idToBridgeId;
            }

            public bool AddFeatures(INode node)
            {
                var id = node.GetFeature(FeatureID.NODE_ID);
                // A node without a NODE_ID is left unchanged and reports no modification.
                if (id.HasValue)
                {
                    var stpBridgeIds = idToBridgeId.GetValuesForKey(id.Value);
                    var bridgeIdsMaybe = node.GetFeature(FeatureID.STP_BRIDGE_ID_LIST);
                    StpBridgeIDList bridgeIds = bridgeIdsMaybe.MakeIfNone().Value;

                    // Returns true only when at least one bridge id that the node did not already
                    // have was added.
                    if (bridgeIds.AddRange(stpBridgeIds))
                    {
                        node.SetFeature(bridgeIds);
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }
    }
}
