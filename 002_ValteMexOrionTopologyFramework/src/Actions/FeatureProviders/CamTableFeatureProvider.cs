/*
 * Builds providers that fill a node's CAM table with port-to-MAC pairs taken from source items,
 * keyed by NodeID or by IP address. The factory methods pull a node key, a port and a MAC from
 * each item, skip items that lack a port or MAC, and group the pairs in a multi-dictionary.
 * AddFeatures gets the pairs for the node's NodeID or for all of its IPs, makes a CAM table if the
 * node has none, and adds the pairs. It stores the table back on the node only when it changed.
 * FeatureItem holds one port/MAC pair with value equality, so repeated pairs compare equal.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Actions.FeatureProviders
{
    public static class CamTableFeatureProvider
    {
        public static IFeatureProvider CreateByNodeID<T>(IEnumerable<T> items, Func<T, NodeID> getNodeIdFunc, Func<T, PortID> getPortFunc, Func<T, MacAddress> getMacFunc)
        {
            var dict = new MultiDictionary<NodeID, FeatureItem>();

            foreach (var item in items)
            {
                NodeID nodeId = getNodeIdFunc(item);
                PortID port = getPortFunc(item);
                MacAddress mac = getMacFunc(item);

                // An item without a port or MAC can't form a CAM entry and is dropped. The key
                // itself is passed on to AddWithNullCheck unchecked.
                if (port == null || mac == null)
                    continue;

                var featureItem = FeatureItem.Create(port, mac);
                dict.AddWithNullCheck(nodeId, featureItem);
            }

            return new CamTableFeatureProviderByNodeID(dict);
        }

        public static IFeatureProvider CreateByIpAddress<T>(IEnumerable<T> items, Func<T, IpAddress> getIpFunc, Func<T, PortID> getPortFunc, Func<T, MacAddress> getMacFunc)
        {
            var dict = new MultiDictionary<IpAddress, FeatureItem>();

            foreach (var item in items)
            {
                IpAddress ip = getIpFunc(item);
                PortID port = getPortFunc(item);
                MacAddress mac = getMacFunc(item);

                if (port == null || mac == null)
                    continue;

                var featureItem = FeatureItem.Create(port, mac);
                dict.AddWithNullCheck(ip, featureItem);
            }

            return new CamTableFeatureProviderByIp(dict);
        }

        /// <summary>
        /// The field named ipToItem holds NodeID keys here.
        /// </summary>
        private class CamTableFeatureProviderByNodeID : IFeatureProvider
        {
            private readonly MultiDictionary<NodeID, FeatureItem> ipToItem;

            public CamTableFeatureProviderByNodeID(MultiDictionary<NodeID, FeatureItem> ipToItem)
            {
                this.ipToItem = ipToItem;
            }

            public bool AddFeatures(INode node)
            {
                var nodeId = node.GetFeature<NodeID>();
                var items = ipToItem.GetValuesForKey(nodeId);
                if (items.Count > 0)
                {
                    // MakeIfNone yields a table to fill whether or not the node already has one.
                    var camTable = node.GetFeature<CamTable>().MakeIfNone();
                    // The selectors split each pair into port and MAC, and the result tells
                    // whether anything was added.
                    bool hasChanged = camTable.Value.AddRange(items, it => it.Port, it => it.Mac);
                    // Writing back only on change keeps untouched nodes unchanged, and it also
                    // attaches a newly made table.
                    if (hasChanged)
                        node.SetFeature(camTable.Value);

                    return hasChanged;
                }

                return false;
            }
        }

        private class CamTableFeatureProviderByIp : IFeatureProvider
        {
            private readonly MultiDictionary<IpAddress, FeatureItem> ipToItem;

            public CamTableFeatureProviderByIp(MultiDictionary<IpAddress, FeatureItem> ipToItem)
            {
                this.ipToItem = ipToItem;
            }

            public bool AddFeatures(INode node)
            {
                var ips = node.GetFeature<IpAddressList>().Value;
                // The values are distinct across all of the node's IPs, so a pair stored under two
                // of its IPs is added once; this relies on FeatureItem equality.
                var items = ipToItem.GetDistinctValuesForSourceKeys(ips);
                if (items.Count == 0)
                    return false;

                var camTable = node.GetFeature<CamTable>().MakeIfNone();
                bool hasChanged = camTable.Value.AddRange(items, it => it.Port, it => it.Mac);
                if (hasChanged)
                    node.SetFeature(camTable.Value);

                return hasChanged;
            }
        }

        /// <summary>
        /// The value type's equality compares port and MAC with IsEqual, and the dictionary and
        /// distinct lookups depend on it.
        /// </summary>
        private struct FeatureItem : IEquatable<FeatureItem>
        {
            public readonly PortID Port;
            public readonly MacAddress Mac;

            private FeatureItem(PortID port, MacAddress mac)
            {
                this.Port = port;
                this.Mac = mac;
            }

            public static FeatureItem Create(PortID port, MacAddress mac)
            {
                return new FeatureItem(port, mac);
            }

            public bool Equals(FeatureItem other)
            {
                return this.Port.IsEqual(other.Port)
                       && this.Mac.IsEqual(other.Mac);
            }

            public override bool Equals(object obj)
            {
                return this.Equals((FeatureItem) obj);
            }

            public override int GetHashCode()
            {
                // The hash is port hash XOR MAC hash. It is built from the same two fields Equals
                // compares, so equal items hash alike.
                return this.Port.GetHashCode() ^ this.Mac.GetHashCode();
            }

            public override string ToString()
            {
                return string.Format("Port: {0}; MAC: {1}", this.Port, this.Mac);
            }
        }
    }
}
