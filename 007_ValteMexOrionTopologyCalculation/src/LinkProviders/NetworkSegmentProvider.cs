/*
 * Turns configured IP ranges and subnets into new network segment nodes, creating one node for
 * each pending range or subnet. The inputs are copied into sets. Actualize removes from those sets
 * any range or subnet equal to one already carried by a node's NetworkSegment feature, and
 * GetNewNode creates a node for the first entry still pending, taking ranges before subnets. No
 * links are produced here, and each new node's id comes from the supplied delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Common;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using Subnet = ValteMex.Orion.Core.Models.Discovery.Subnet;

namespace ValteMex.Orion.Topology.Calculation.LinkProviders
{
    public static class NetworkSegmentProvider
    {
        public static ILinkProvider CreateBySubnetsAndRanges(string name, Func<int> getNodeId, INodeFactory nodeFactory, 
            IEnumerable<IpAddressRange> ranges, IEnumerable<Subnet> subnets)
        {
            return new NetworkSegmentByRangesAndSubnets(name, getNodeId, nodeFactory, ranges, subnets);
        }

        private class NetworkSegmentByRangesAndSubnets : ILinkProvider, ITopologyPhaseAction
        {
            private readonly string name;
            private readonly Func<int> generateNodeID;
            private readonly INodeFactory nodeFactory;
            private readonly HashSet<IpAddressRange> ranges;
            private readonly HashSet<Subnet> subnets;

            public NetworkSegmentByRangesAndSubnets(string name, Func<int> generateNodeID, INodeFactory nodeFactory,
                IEnumerable<IpAddressRange> ranges, IEnumerable<Subnet> subnets) 
            {
                // An empty name is rejected with ArgumentNullException as well as a null one.
                if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");
                if (generateNodeID == null) throw new ArgumentNullException("generateNodeID");
                if (nodeFactory == null) throw new ArgumentNullException("nodeFactory");
                if (ranges == null) throw new ArgumentNullException("ranges");
                if (subnets == null) throw new ArgumentNullException("subnets");

                this.name = name;
                this.generateNodeID = generateNodeID;
                this.nodeFactory = nodeFactory;
                // Copying into hash sets collapses duplicate entries to one and keeps later
                // removals from touching the caller's collections.
                this.ranges = new HashSet<IpAddressRange>(ranges);
                this.subnets = new HashSet<Subnet>(subnets);
            }

            public void Actualize(INode nodeInfo)
            {
                var networkSegment = nodeInfo.GetFeature<NetworkSegment>(NtmKnownTopologyFeatures.NetworkSegment);
                if (networkSegment.IsNone) return;

                // GetNewNode never removes entries, so only this removal, triggered by a node that
                // carries the same range or subnet, stops that entry from being offered again.
                if (networkSegment.Value.Type == NetworkSegmentType.Subnet)
                    subnets.Remove(networkSegment.Value.Subnet);
                if (networkSegment.Value.Type == NetworkSegmentType.Range)
                    ranges.Remove(networkSegment.Value.Range);
            }

            public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
            {
                return Enumerable.Empty<ILinkTo>();
            }

            public Maybe<INode> GetNewNode(INode nodeInfo)
            {
                // Ranges are drained before subnets: with one range and two subnets pending, the
                // range yields a node first, and subnets are used only once the range set is
                // empty. Set order decides which entry within a set comes first, and None is
                // returned when both sets are empty.
                var range = ranges.FirstOrDefault();
                if (range == null)
                {
                    var subnet = subnets.FirstOrDefault();
                    if (subnet == null) return Maybe.None<INode>();

                    var node0 = nodeFactory.Create();

                    // Each created node calls the id delegate once and gets a segment feature for
                    // the chosen subnet.
                    node0.SetFeature(NodeID.TryCreate(generateNodeID()));
                    node0.SetFeature(new NetworkSegment(subnet));
                    return Maybe.Some(node0);
                }

                var node = nodeFactory.Create();
                node.SetFeature(NodeID.TryCreate(generateNodeID()));
                node.SetFeature(new NetworkSegment(range));
                return Maybe.Some(node);
            }

            /// <summary>
            /// Removes the segments of both nodes from the pending sets.
            /// </summary>
            public void RejectDuplicate(INode existingNode, INode duplicate)
            {
                Actualize(existingNode);
                Actualize(duplicate);
            }

            public bool CanGenerateNodes
            {
                get { return true; }
            }

            /// <summary>
            /// The name given at creation is used as the provider's display text.
            /// </summary>
            public override string ToString()
            {
                return name;
            }
        }
    }
}
