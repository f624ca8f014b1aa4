/*
 * Builds link providers that connect topology nodes through a fixed pairing of sysnames with node
 * IDs or with IP addresses, projected from caller-supplied items. Each factory method fills a
 * bidirectional map from the items and hands it to a private provider. That provider keeps two
 * growing indexes of the nodes it has been shown: one by sysname and one by the paired key. A node
 * must be recorded through Actualize or RejectDuplicate before any other node can link to it. When
 * generation is enabled, GetNewNode proposes a node for a pairing whose other side has not been
 * seen yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Links;

namespace ValteMex.Orion.Topology.Framework.Actions.LinkProviders
{
    /// <summary>
    /// The nested provider types are private, so callers reach them only as ILinkProvider through
    /// these factories.
    /// </summary>
    public static class SysnameDirectLinkProvider
    {
        public static ILinkProvider CreateByNodeId<T>(
            string name,
            bool generateNewNodes,
            INodeFactory nodeFactory,
            IEnumerable<T> items,
            Func<T, Sysname> getSysnameFunc,
            Func<T, NodeID> getNodeIdFunc)
        {
            // Each item adds one sysname-to-node-ID pair. Lookups return sets in both directions,
            // so one sysname can pair with several IDs and one ID with several sysnames.
            var s2rr2p = new BidirectionalMap<Sysname, NodeID>();
            foreach (T item in items)
            {
                Sysname sysname = getSysnameFunc(item);
                NodeID nodeId = getNodeIdFunc(item);
                s2rr2p.AddSrcToDestWithNullCheck(sysname, nodeId);
            }

            return new SysnameDirectLinkProviderByNodeId(name, generateNewNodes, nodeFactory, s2rr2p);
        }

        public static ILinkProvider CreateByIpAddress<T>(
            string name,
            bool generateNewNodes,
            INodeFactory nodeFactory,
            IEnumerable<T> items,
            Func<T, Sysname> getSysnameFunc,
            Func<T, IpAddress> getIpFunc)
        {
            // Same projection as CreateByNodeId, but each pair joins a sysname with an IP address.
            var s2ip = new BidirectionalMap<Sysname, IpAddress>();
            foreach (T item in items)
            {
                Sysname sysname = getSysnameFunc(item);
                IpAddress mac = getIpFunc(item);
                s2ip.AddSrcToDestWithNullCheck(sysname, mac);
            }

            return new SysnameDirectLinkProviderByIpAddress(name, generateNewNodes, nodeFactory, s2ip);
        }

        private class SysnameDirectLinkProviderByNodeId : ILinkProvider, ITopologyPhaseAction
        {
            private readonly string name;
            private readonly bool generateNewNodes;
            /// <summary>
            /// Sysnames of nodes recorded so far, each mapped to the NIDs that links will point at.
            /// </summary>
            private readonly MultiDictionary<Sysname, NID> nodesBySysname = new MultiDictionary<Sysname, NID>();
            private readonly MultiDictionary<NodeID, NID> nodesByNodeId = new MultiDictionary<NodeID, NID>();
            /// <summary>
            /// The fixed pairing built by the factory. It is only read here; the two dictionaries
            /// above are what change as nodes arrive.
            /// </summary>
            private readonly BidirectionalMap<Sysname, NodeID> sysnameToNodeId;
            public bool CanGenerateNodes => generateNewNodes;
            private readonly INodeFactory nodeFactory;

            public SysnameDirectLinkProviderByNodeId(
                string name,
                bool generateNewNodes,
                INodeFactory nodeFactory,
                BidirectionalMap<Sysname, NodeID> sysnameToNodeId)
            {
                this.name = name;
                this.generateNewNodes = generateNewNodes;
                this.sysnameToNodeId = sysnameToNodeId;
                this.nodeFactory = nodeFactory;
            }

            public void Actualize(INode nodeInfo)
            {
                ActualizeForId(nodeInfo, nodeInfo.Id);
            }

            /// <summary>
            /// Files the node's sysname and node ID under the given NID rather than always under
            /// the node's own Id. This lets RejectDuplicate file a duplicate's keys under the node
            /// that is kept.
            /// </summary>
            private void ActualizeForId(INode nodeInfo, NID nodeId)
            {
                var sysname = nodeInfo.GetFeature<Sysname>(FeatureId.Sysname);
                var nodeid = nodeInfo.GetFeature<NodeID>(FeatureId.NodeID);
                nodesBySysname.Add(sysname, nodeId);
                nodesByNodeId.Add(nodeid, nodeId);
            }

            /// <summary>
            /// Searches in both directions. Node IDs paired with this node's sysname lead to
            /// recorded nodes holding those IDs. Sysnames paired with this node's node ID lead to
            /// recorded nodes holding those sysnames. For example, if the map pairs sysname S with
            /// ID X, a node named S links to every recorded node with ID X, and a node with ID X
            /// links to every recorded node named S.
            /// </summary>
            public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
            {
                var sysname = nodeInfo.GetFeature<Sysname>(FeatureId.Sysname);
                var nodeid = nodeInfo.GetFeature<NodeID>(FeatureId.NodeID);
                // A set, so a node reached through both directions still yields a single link.
                var macs = new HashSet<NID>();
                IReadOnlySet<NodeID> macsBySysname = sysnameToNodeId.GetValuesForSource(sysname);
                macs.UnionWith(nodesByNodeId.GetDistinctValuesForSourceKeys(macsBySysname));

                IReadOnlySet<Sysname> sysnamesByMac = sysnameToNodeId.GetValuesForDestination(nodeid);
                macs.UnionWith(nodesBySysname.GetDistinctValuesForSourceKeys(sysnamesByMac));
                // The node may already be recorded itself, so its own Id is dropped to avoid a
                // self-link.
                return macs.Where(it => it != nodeInfo.Id)
                           .Select(it => new Layer2DirectLinkTo(nodeInfo.Id, it));
            }

            /// <summary>
            /// Yields at most one new node per call, and tries the node ID direction before the
            /// sysname direction.
            /// </summary>
            public Maybe<INode> GetNewNode(INode nodeInfo)
            {
                if (!generateNewNodes)
                    return Maybe.None<INode>();
                var sysname = nodeInfo.GetFeature<Sysname>(FeatureId.Sysname);
                var mac = nodeInfo.GetFeature<NodeID>(FeatureId.NodeID);
                // Picks the first node ID paired with this sysname that no recorded node carries
                // yet. The new node holds only that ID, so it later connects back through the
                // pairing.
                NodeID newMac = sysnameToNodeId.GetValuesForSource(sysname)
                                               .FirstOrDefault(it => nodesByNodeId.DoesNotContainKey(it));
                if (newMac != null)
                {
                    INode node = nodeFactory.Create();
                    node.SetFeature(newMac);
                    return Maybe.Some(node);
                }

                // Reached only when no unrecorded paired node ID was found. It falls back to a
                // paired sysname that no recorded node has.
                Sysname newSysname = sysnameToNodeId.GetValuesForDestination(mac)
                                                    .FirstOrDefault(it => nodesBySysname.DoesNotContainKey(it));
                if (newSysname != null)
                {
                    INode node = nodeFactory.Create();
                    node.SetFeature(newSysname);
                    return Maybe.Some(node);
                }
                return Maybe.None<INode>();
            }

            /// <summary>
            /// Both nodes' keys are filed under the existing node's Id. A later lookup that would
            /// have matched the duplicate's sysname or node ID therefore resolves to the existing
            /// node.
            /// </summary>
            public void RejectDuplicate(INode existingNode, INode duplicate)
            {
                ActualizeForId(existingNode, existingNode.Id);
                ActualizeForId(duplicate, existingNode.Id);
            }

            public override string ToString()
            {
                return name;
            }
        }

        /// <summary>
        /// Same scheme as the node ID provider, except that a node can hold several IP addresses,
        /// so every address becomes its own index key.
        /// </summary>
        private sealed class SysnameDirectLinkProviderByIpAddress : ILinkProvider, ITopologyPhaseAction
        {
            private readonly MultiDictionary<Sysname, NID> nodesBySysname = new MultiDictionary<Sysname, NID>();
            /// <summary>
            /// Every IP address in a recorded node's address list, mapped to that node's NID.
            /// </summary>
            private readonly MultiDictionary<IpAddress, NID> nodesByMac = new MultiDictionary<IpAddress, NID>();
            private readonly string Name;
            private readonly INodeFactory nodeFactory;
            private readonly BidirectionalMap<Sysname, IpAddress> sysnameToIp;
            private readonly bool generateNewNodes;
            public bool CanGenerateNodes => generateNewNodes;

            public SysnameDirectLinkProviderByIpAddress(
                string name,
                bool generateNewNodes,
                INodeFactory nodeFactory,
                BidirectionalMap<Sysname, IpAddress> sysnameToIp)
            {
                Name = name;
                this.generateNewNodes = generateNewNodes;
                this.nodeFactory = nodeFactory;
                this.sysnameToIp = sysnameToIp;
            }

            public void Actualize(INode nodeInfo)
            {
                ActualizeForId(nodeInfo, nodeInfo.Id);
            }

            private void ActualizeForId(INode nodeInfo, NID nodeId)
            {
                var sysname = nodeInfo.GetFeature<Sysname>(FeatureId.Sysname);
                nodesBySysname.Add(sysname, nodeId);
                IpAddressList ipAddresses = nodeInfo.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value;
                // Every address in the list maps to the same NID. An empty list leaves the node
                // findable by sysname only.
                nodesByMac.AddRange(ipAddresses, m => m, m => nodeId);
            }

            public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
            {
                var sysname = nodeInfo.GetFeature<Sysname>(FeatureId.Sysname);
                var ipAddresses = nodeInfo.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value;
                var macs = new HashSet<NID>();
                IReadOnlySet<IpAddress> macsBySysname = sysnameToIp.GetValuesForSource(sysname);
                macs.UnionWith(nodesByMac.GetDistinctValuesForSourceKeys(macsBySysname));
 
                // The node can carry several addresses, so this gathers the sysnames paired with
                // any of them.
                IEnumerable<Sysname> sysnamesByMac = sysnameToIp.GetValuesForDestinationKeys(ipAddresses);
                macs.UnionWith(nodesBySysname.GetDistinctValuesForSourceKeys(sysnamesByMac));
                return macs.Where(it => it != nodeInfo.Id)
                           .Select(it => new Layer2DirectLinkTo(nodeInfo.Id, it));
            }

            public Maybe<INode> GetNewNode(INode nodeInfo)
            {
                if (!generateNewNodes)
                    return Maybe.None<INode>();
                var sysname = nodeInfo.GetFeature<Sysname>(FeatureId.Sysname);
                var ipAddresses = nodeInfo.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value;
                // Picks the first IP address paired with this sysname that no recorded node
                // carries yet.
                IpAddress newMac = sysnameToIp.GetValuesForSource(sysname)
                                              .FirstOrDefault(it => nodesByMac.DoesNotContainKey(it));
                if (newMac != null)
                {
                    INode node = nodeFactory.Create();
                    // The address goes into the node's address list rather than being set as a
                    // feature, because ActualizeForId and GetLinksToCurrentNodes read addresses
                    // from that list.
                    node.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value.Add(newMac);
                    return Maybe.Some(node);
                }

                // Reached only when no unrecorded paired address was found. It falls back to a
                // sysname paired with any of the node's addresses that no recorded node has.
                Sysname newSysname = sysnameToIp.GetValuesForDestinationKeys(ipAddresses)
                                                .FirstOrDefault(it => nodesBySysname.DoesNotContainKey(it));
                if (newSysname != null)
                {
                    INode node = nodeFactory.Create();
                    node.SetFeature(newSysname);
                    return Maybe.Some(node);
                }
                return Maybe.None<INode>();
            }

            /// <summary>
            /// As in the node ID provider, the duplicate's sysname and all of its addresses are
            /// filed under the existing node's Id.
            /// </summary>
            public void RejectDuplicate(INode existingNode, INode duplicate)
            {
                ActualizeForId(existingNode, existingNode.Id);
                ActualizeForId(duplicate, existingNode.Id);
            }

            public override string ToString()
            {
                return Name;
            }
        }
    }
}
