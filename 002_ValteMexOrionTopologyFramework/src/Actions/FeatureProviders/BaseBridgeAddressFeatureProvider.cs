/*
 * Builds feature providers that give topology nodes a base bridge address, using lookup tables
 * built once from arbitrary source items. The two factory methods fill a bidirectional map keyed
 * by IP address or by NodeID, and wrap it in a provider whose AddFeatures is called per node. The
 * IP variant finds addresses through the node's IP list and adds their MAC form to the node's MAC
 * list. It then walks the map backward to add every IP recorded for those addresses. Both variants
 * log a warning when a node matches several addresses and offer only the first one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Logging;

namespace ValteMex.Orion.Topology.Framework.Actions.FeatureProviders
{
    public static class BaseBridgeAddressFeatureProvider
    {
        private sealed class BaseBridgeAddressByIp : IFeatureProvider
        {
            private readonly BidirectionalMap<IpAddress, BaseBridgeAddress> ipToAddress;

            public BaseBridgeAddressByIp(BidirectionalMap<IpAddress, BaseBridgeAddress> ipToAddress)
            {
                this.ipToAddress = ipToAddress;
            }

            public bool AddFeatures(INode node)
            {
                bool hasChanged = false;
                var ips = node.GetFeature<IpAddressList>().Value;

                // The set is distinct across all of the node's IPs, so IPs A and B that both map
                // to address X give {X} and raise no warning.
                IReadOnlySet<BaseBridgeAddress> addresses = ((IReadOnlyBidirectionalMap<IpAddress, BaseBridgeAddress>)ipToAddress).GetDistinctValuesForSourceKeys(ips);
                if (addresses.Count > 1)
                {
                    log.WarnFormat("More than one BaseBridgeAddress found for node {0} via IP addresses.", node.Id);
                }

                // Only one address is offered to the node, and the set's order picks it when
                // several matched.
                var bridgeAddress = addresses.FirstOrDefault();
                hasChanged |= node.SetFeatureIfMissing(bridgeAddress);

                var macAddresses = node.GetFeature<MacAddressList>().Value;
                // Every matched address adds its MAC form to the list, not just the one offered
                // above.
                hasChanged |= macAddresses.AddRange(addresses.Select(it => it.ToMAC()));


                // Features are read again after the updates above, so the reverse lookup sees the
                // address just set and the MACs just added.
                var ips2 = node.GetFeature<IpAddressList>().Value;
                var macs2 = node.GetFeature<MacAddressList>().Value;
                var addr = node.GetFeature<BaseBridgeAddress>();
                // Each MAC is turned back into a BaseBridgeAddress so the map's destination side
                // can be searched, which yields the IPs recorded for those addresses.
                var ips3 = ipToAddress.GetValuesForDestinationKeys(
                    macs2.Select(BaseBridgeAddress.Create)
                );
                hasChanged |= ips2.AddRange(ips3);
                // This also covers an address the node held before this call, which need not have
                // come from its IPs.
                var ips4 =  ipToAddress.GetValuesForDestination(addr);
                hasChanged |= ips2.AddRange(ips4);

                // True if any of the four steps changed the node.
                return hasChanged;
            }
        }

        private sealed class BaseBridgeAddressByNodeID : IFeatureProvider
        {
            private readonly BidirectionalMap<NodeID, BaseBridgeAddress> idToAddress;

            public BaseBridgeAddressByNodeID(BidirectionalMap<NodeID, BaseBridgeAddress> idToAddress)
            {
                this.idToAddress = idToAddress;
            }

            public bool AddFeatures(INode node)
            {
                bool hasChanged = false;
                var id = node.GetFeature<NodeID>();
                // This is a single lookup on the node's own NodeID, where the IP variant looks up
                // each of its IPs.
                var addresses = idToAddress.GetValuesForSource(id);
                if (addresses.Count > 1)
                {
                    log.WarnFormat("More than one BaseBridgeAddress found for node {0} via NodeID {1}.", node.Id, id);
                }

                hasChanged |= node.SetFeatureIfMissing(addresses.FirstOrNone());

                var macAddresses = node.GetFeature<MacAddressList>();
                hasChanged |= macAddresses.Value.AddRange(addresses.Select(it => it.ToMAC()));

                return hasChanged;
            }
        }

        /// <summary>
        /// The map can hold one IP against several addresses, which is the case the warning in
        /// AddFeatures reports.
        /// </summary>
        public static IFeatureProvider CreateByIp<T>(IEnumerable<T> items, Func<T, IpAddress> getIpFunc,
            Func<T, BaseBridgeAddress> getAddressFunc)
        {
            var map = new BidirectionalMap<IpAddress, BaseBridgeAddress>();
            foreach (var item in items)
            {
                var ip = getIpFunc(item);
                var address = getAddressFunc(item);
                map.AddSrcToDestWithNullCheck(ip, address);
            }

            return new BaseBridgeAddressByIp(map);
        }

        public static IFeatureProvider CreateByNodeID<T>(IEnumerable<T> items, Func<T, NodeID> getIdFunc,
            Func<T, BaseBridgeAddress> getAddressFunc)
        {
            var map = new BidirectionalMap<NodeID, BaseBridgeAddress>();
            foreach (var item in items)
            {
                var id = getIdFunc(item);
                var address = getAddressFunc(item);
                map.AddSrcToDestWithNullCheck(id, address);
            }

            return new BaseBridgeAddressByNodeID(map);
        }

        /// <summary>
        /// One static log is shared by both nested providers.
        /// </summary>
        private static Log log = new Log();
    }
}
