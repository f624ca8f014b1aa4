/*
 * Keeps an IP-address-to-node map built from every actualized node and links each virtualization
 * host to the nodes that own its guest addresses. Actualize fills the map, GetLinksToCurrentNodes
 * looks up the host's guest address strings in it, and RejectDuplicate points the duplicate's
 * addresses at the surviving node. Which links are found therefore depends on which nodes were
 * actualized before the host is queried.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Calculation.Links;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Calculation.LinkProviders
{
    /// <summary>
    /// This LinkProvider connects a virtualization host node with the nodes whose IP addresses are listed as guest addresses
    /// of the host's virtualization roles.
    /// </summary>
    class VirtualizationLinkProvider : ILinkProvider, ITopologyPhaseAction
    {
        private static readonly Log log = new Log();
        /// <summary>
        /// When two nodes share an IP, the node actualized last owns it.
        /// </summary>
        private readonly Dictionary<IpAddress, NID> nodeByIpAddress = new Dictionary<IpAddress, NID>();

        /// <summary>
        /// Maps every IP address of the node, including its non-loopback, non-empty interface addresses, to the node's id.
        /// </summary>
        public void Actualize(INode nodeInfo)
        {
            // Expects the IP list feature to be set, since its value is used without a check.
            var mips = nodeInfo.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value;
            var smips = nodeInfo.GetFeature<InterfaceAddressList>(FeatureId.L3_AddressList).ToSequence()
                    .Where(it => !it.IP.IsLoopback() && !it.IP.IsEmpty()).Select(it => it.IP);
            foreach (var ip in mips.Concat(smips))
            {
                // A conflict only logs a warning; the assignment below still replaces the earlier
                // owner.
                if (IsConflict(nodeByIpAddress, ip, nodeInfo.Id))
                    log.WarnFormat("There is already different node for IP address {0}. Proposed node is {1}. Existing node is {2}.",
                        ip.ToString(), nodeInfo.Id, nodeByIpAddress[ip]);
                
                nodeByIpAddress[ip] = nodeInfo.Id;
            }
        }

        public IEnumerable<ILinkTo> GetLinksToCurrentNodes(INode nodeInfo)
        {
            var vd = nodeInfo.GetFeature<VirtualizationDevice>(NtmKnownTopologyFeatures.VirtualizationDevice);
            if (vd.IsNone)
                return Enumerable.Empty<ILinkTo>();

            var result = new List<ILinkTo>();
            foreach (var ipstring in vd.Value.Roles.SelectMany(r => r.GuestAddresses))
            {
                NID node;
                var ip = IpAddress.TryCreate(ipstring);
                if (ip != null && nodeByIpAddress.TryGetValue(ip, out node) && node != nodeInfo.Id)
                {
                    var link = new VirtualizationLink(nodeInfo.Id, node);
                    result.Add(link);
                }
            }

            return result;
        }

        public Maybe<INode> GetNewNode(INode nodeInfo)
        {
            return Maybe.None<INode>();
        }

        public void RejectDuplicate(INode existingNode, INode duplicate)
        {
            // Only the duplicate's IP list is repointed, and its interface addresses keep their
            // previous mapping.
            var ids = duplicate.GetFeature<IpAddressList>(FeatureId.IpAddressList).Value;
            foreach (var ipv4 in ids)
                nodeByIpAddress[ipv4] = existingNode.Id;
        }

        public bool CanGenerateNodes
        {
            get { return false; }
        }

        /// <summary>
        /// A conflict exists only when the key is already present with a different value; a missing
        /// key or an equal value is not a conflict.
        /// </summary>
        private bool IsConflict<TKey, TValue>(IDictionary<TKey, TValue> dict, TKey newKey, TValue newValue)
            where TKey : IEquatable<TKey>
            where TValue : IEquatable<TValue>
        {
            TValue existingValue;
            if (dict.TryGetValue(newKey, out existingValue))
            {
                return !newValue.IsEqual(existingValue);
            }

            return false;
        }
    }
}
