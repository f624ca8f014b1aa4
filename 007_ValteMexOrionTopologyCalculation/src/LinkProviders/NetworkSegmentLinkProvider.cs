/*
 * Links network segment nodes to ordinary nodes whose IPv4 addresses fall inside the segment. For
 * a node that carries a NetworkSegment feature, GetLinksToCurrentNodes walks all nodes from the
 * factory, skips nodes that are themselves segments, and emits a membership link from the segment
 * node to each member. A member is found either by subnet containment or by an inclusive
 * start-to-end address comparison, depending on the segment type. The provider never generates
 * nodes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Calculation.Links;
using ValteMex.Orion.Topology.Common;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Logging;

namespace ValteMex.Orion.Topology.Calculation.LinkProviders
{
    internal class NetworkSegmentLinkProvider : ILinkProvider, ITopologyPhaseAction
    {
        public NetworkSegmentLinkProvider(INodeFactory factory)
        {
            this.factory = factory;
        }

        public void Actualize(INode nodeInfo)
        {
            var networkSegment = nodeInfo.GetFeature<NetworkSegment>(NtmKnownTopologyFeatures.NetworkSegment);
            if (networkSegment.IsNone) return;

            // Repeated calls for the same node id overwrite the stored segment instead of failing
            // on a duplicate key.
            if (!knownSegments.ContainsKey(nodeInfo.Id)) knownSegments.Add(nodeInfo.Id, null);
            knownSegments[nodeInfo.Id] = networkSegment.Value;
        }

        public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
        {
            var links = new List<ILinkTo>();
            var nodes = factory.AllNodes();

            var segment = nodeInfo.GetFeature<NetworkSegment>(NtmKnownTopologyFeatures.NetworkSegment);
            // A node without a segment feature is never a link source, so it gets an empty list.
            if (segment.IsNone) return links;

            // Only candidates without their own segment feature are tested, so two segment nodes
            // are never linked to each other; a node with no IP list is never a member.
            links.AddRange(nodes.Where(n => n.GetFeature<NetworkSegment>(NtmKnownTopologyFeatures.NetworkSegment).IsNone && BelongsToSegment(segment.Value, n))
                .Select(node => new NetworkSegmentMembershipLink(nodeInfo.Id, node.Id)));
            return links;
        }

        private bool BelongsToSegment(NetworkSegment segment, INode node)
        {
            var ipsOptional = node.GetFeature<IpAddressList>(FeatureId.IpAddressList);
            if (ipsOptional.IsNone) return false;

            if (segment.Type == NetworkSegmentType.Subnet)
            {
                // Only IPv4 addresses are tested, so a node with only IPv6 addresses never joins a
                // subnet segment.
                return ipsOptional.Value.Where(ip => ip.IsIPv4)
                    .Any(addr => segment.Subnet.AdressInSubnet(addr.ToIP()));
            }

            if (segment.Type == NetworkSegmentType.Range)
            {
                var comparer = new IPv4AddressComparer();

                return ipsOptional.Value.Where(ip => ip.IsIPv4)
                     .Any(addr => comparer.Compare(IPAddress.Parse(segment.Range.Start), addr.ToIP()) <= 0 && comparer.Compare(IPAddress.Parse(segment.Range.End), addr.ToIP()) >= 0);
            }

            // Any other segment type is logged and counted as non-membership.
            log.WarnFormat("Unknown segment type {0}. Link will not be generated.", segment.Type);
            return false;
        }

        public Maybe<INode> GetNewNode(INode nodeInfo)
        {
            return Maybe<INode>.None;
        }

        public void RejectDuplicate(INode existingNode, INode duplicate)
        {
            Actualize(existingNode);
            Actualize(duplicate);
        }

        public bool CanGenerateNodes
        {
            get { return false; }
        }

        #region Privates

        readonly Dictionary<NID, NetworkSegment> knownSegments = new Dictionary<NID, NetworkSegment>();
        readonly Log log = new Log();
        readonly INodeFactory factory;

        #endregion
    }
}
