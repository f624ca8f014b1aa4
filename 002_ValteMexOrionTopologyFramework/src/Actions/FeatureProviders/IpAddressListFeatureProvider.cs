using System;
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using log = ValteMex.Logging.Log;

namespace ValteMex.Orion.Topology.Framework.Actions.FeatureProviders
{
    /// <summary>
    /// Static factories that turn a list of raw records into feature providers linking IP addresses
    /// to MAC addresses or node IDs; each provider only adds addresses to a node and reports
    /// whether anything was added.
    /// </summary>
    public static class IpAddressListFeatureProvider
    {
        private static readonly ValteMex.Logging.Log log = new ValteMex.Logging.Log();

        /// <summary>
        /// Takes an enumerable of arbitrary objects and makes a feature provider that
        /// connects IP addresses to MAC addresses using the provided getter functions, 
        /// and adds connected addresses to the node's IpAddressList and MacAddressList. 
        /// </summary>
        /// <typeparam name="T">Arbitrary type enumerable</typeparam>
        /// <param name="items">enumerable collection contating any items</param>
        /// <param name="getMacFunc">function for getting MacAddress from an item</param>
        /// <param name="getIpFunc">function for getting ipAddress from an item</param>
        /// <param name="allowIpToMac">if true, the mapping will also work in ip to mac direction, 
        ///  if false, it will work only in Mac to ip direction</param>
        /// <param name="allowMacToIp">if true, the mapping will also work in mac to ip direction, 
        ///  if false, it will work only in ip to mac direction</param>
        /// <returns>A feature provider that connects Mac addresses with IP addresses and
        /// feeds the node's IpAddressList from the MacAddressList</returns>
        public static IFeatureProvider CreateByMac<T>(IEnumerable<T> items,
            Func<T, MacAddress> getMacFunc,
            Func<T, IpAddress> getIpFunc,
            bool allowIpToMac,
            bool allowMacToIp
        )
        {
            // The map is typed IP to MAC, so "source" keys are IP addresses and "destination" keys
            // are MAC addresses in the lookups below.
            var macToIp = new BidirectionalMap<IpAddress, MacAddress>();
            //prepare dictionary
            foreach (var item in items)
            {
                var ip = getIpFunc(item);
                var mac = getMacFunc(item);
                // The null-checking add lets records with a missing IP or MAC be passed through
                // without the caller filtering them first.
                macToIp.AddSrcToDestWithNullCheck(ip,mac);
            }

            // The lookup map is built once here, so a provider reflects only the items enumerated
            // at creation time.
            return new IpAddressListByMac(macToIp, allowIpToMac, allowMacToIp);
        }

        /// <summary>
        /// Takes an enumerable of arbitrary objects and makes a feature provider that
        /// connects IP addresses to node IDs using the provided getter functions, 
        /// and adds connected IP addresses to the node's IpAddressList. 
        /// </summary>
        /// <typeparam name="T">Arbitrary type enumerable</typeparam>
        /// <param name="getNodeIdFunc">function for getting NodeID from an item</param>
        /// <param name="getIpFunc">function for getting ipAddress from an item</param>
        /// <param name="items">enumerable collection contating any items</param>
        /// <returns>A feature provider that connects IP addresses with NODE IDs and
        /// feeds the node's IpAddressList from the NodeID</returns>
        public static IFeatureProvider CreateByNodeId<T>(IEnumerable<T> items,
            Func<T, NodeID> getNodeIdFunc,
            Func<T, IpAddress> getIpFunc
        )
        {
             // A node ID may own several IP addresses, so a multi-valued dictionary keeps every IP
             // found for it.
             var idToIp = new MultiDictionary<NodeID, IpAddress>();

            //prepare dictionary
            foreach (var item in items)
            {
                var nodeID = getNodeIdFunc(item);
                var ip = getIpFunc(item);
                idToIp.AddWithNullCheck(nodeID, ip);
            }

            return new IpAddressListByNodeID(idToIp);
        }

        /// <summary>
        /// Each call to AddFeatures reads the node's current lists, so both lists may grow over
        /// repeated passes of the engine.
        /// </summary>
        private sealed class IpAddressListByMac : IFeatureProvider
        {
            private bool allowIpToMac;
            private bool allowMacToIp;
            private readonly BidirectionalMap<IpAddress, MacAddress> ipToMac;

            public IpAddressListByMac(BidirectionalMap<IpAddress, MacAddress> ipToMac, bool allowIpToMac, bool allowMacToIp)
            {
                this.allowIpToMac = allowIpToMac;
                this.allowMacToIp = allowMacToIp;
                this.ipToMac = ipToMac;
            }

            /// <summary>
            /// AddFeatures to IpAddressList from MacAddressList and vice versa, according to setting
            /// </summary>
            /// <param name="node">Node with AddressList features to be enriched</param>
            /// <returns>true if node has been modified</returns>
            public bool AddFeatures(INode node)
            {
                bool nodeChanged = false;
                var ipAddressList = node.GetFeature<IpAddressList>().Value;
                var macAddressList = node.GetFeature<MacAddressList>().Value;

                // MAC to IP runs first, so with both directions on, IPs just added here are
                // already used as keys by the IP to MAC step below.
                if (allowMacToIp)
                {
                    var ips = ipToMac.GetValuesForDestinationKeys(macAddressList);

                    // The cast exposes AddRange, which returns true only if at least one address
                    // was new; the or-assignment keeps an earlier true.
                    nodeChanged |= ((IAppendOnlyHashSet<IpAddress>)ipAddressList).AddRange(ips);
                }

                if (allowIpToMac)
                {
                    // The IP list read here is the same object filled above, so an address found
                    // through a MAC in this call is looked up again straight away.
                    var macs = ipToMac.GetValuesForSourceKeys(ipAddressList);

                    nodeChanged |= ((IAppendOnlyHashSet<MacAddress>)macAddressList).AddRange(macs);
                }

                // False means neither list gained an address, including when both directions are
                // switched off.
                return nodeChanged;
            }
        }

        /// <summary>
        /// Adds IP addresses to a node from records keyed by node ID.
        /// </summary>
        private sealed class IpAddressListByNodeID : IFeatureProvider
        {
            private readonly MultiDictionary<NodeID, IpAddress> idToIpAddress;

            public IpAddressListByNodeID(MultiDictionary<NodeID, IpAddress> idToIpAddress)
            {
                this.idToIpAddress = idToIpAddress;
            }
            /// <summary>
            /// AddFeatures to IpAddressList from member MultiDictionary based on NodeID
            /// </summary>
            /// <param name="node">Node with AddressList features to be enriched</param>
            /// <returns>true if node has been modified</returns>
            public bool AddFeatures(INode node)
            {
                var nodeId = node.GetFeature<NodeID>();
                // A node without a NodeID cannot be matched, so it is reported as unchanged.
                if (nodeId.IsNone)
                {
                    return false;
                }
                var ips = idToIpAddress.GetValuesForKey(nodeId.Value);
                // Returns true only when at least one of the found IPs was not already in the
                // node's list.
                return ((IAppendOnlyHashSet<IpAddress>)(node.GetFeature<IpAddressList>().Value)).AddRange(ips);
            }
        }
    }

}
