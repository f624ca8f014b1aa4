/*
 * Finds an earlier node that a tested node duplicates, by looking up the tested node's IP
 * addresses in an IP-to-node-id index, but only for tested nodes that have no NODE_ID feature.
 * Actualize fills the index for every node it is given, including nodes with a NODE_ID, so their
 * IPs can still match later nodes that lack one. The first node to register an IP keeps it, and a
 * different node claiming that IP later is only logged as a warning. DetectDuplicate reads the
 * index and never changes it.
 */
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Logging;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;

namespace ValteMex.Orion.Topology.Framework.Actions.DuplicateDetectors
{
    /// <summary>
    /// As IpAddressDuplicateDetector, but priorizes NodeId
    /// </summary>
    public sealed class IpAddressNodeIdDuplicateDetector : IDuplicateDetector
    {
        private static readonly Log log = new Log();

        private readonly Dictionary<IpAddress, NID> nodesByIp = new Dictionary<IpAddress, NID>();

        public Maybe<NID> DetectDuplicate(INode testedNode)
        {
            // A node carrying a NODE_ID is never reported as a duplicate here, whatever IPs it
            // shares with registered nodes.
            if (testedNode.HasFeature(FeatureID.NODE_ID))
                return Maybe.None<NID>();
            IpAddressList ipAddresses = testedNode.GetFeature(FeatureID.IP_ADDRESS_LIST).Value;

            var matchedNodeIds = nodesByIp.GetDistinctValuesForKeys(ipAddresses);

            // A node whose IPs are all unregistered, or whose IP list is empty, gets no match.
            if (matchedNodeIds.Count == 0) return Maybe.None<NID>();

            if (matchedNodeIds.Count > 1)
            {
                log.ErrorFormat($"Found more than 1 existing node matching tested node.");
                log.Info("Found nodes:");
                matchedNodeIds.WriteSequence(log.Info);
                log.Info("via following IP addresses:");
                ipAddresses.WriteSequence(log.Info);
            }

            // When several nodes match, the errors above are logged and the first id in
            // matchedNodeIds is still returned.
            return Maybe.Some(matchedNodeIds.First());
        }

        public void Actualize(INode node)
        {
            IpAddressList ipAddresses = node.GetFeature(FeatureID.IP_ADDRESS_LIST).Value;

            foreach (var ipAddress in ipAddresses)
            {
                if (nodesByIp.ContainsKey(ipAddress))
                {
                    // Skipping here keeps the loop going, so IPs listed after one already owned by this
                    // node are still registered.
                    if (nodesByIp[ipAddress].IsEqual(node.Id)) continue;
                    // The earlier owner of the IP is kept, while the proposed node still gets any
                    // of its other IPs that are free.
                    log.WarnFormat("IpAddress '{0}' already registered for node {1}. Proposed node {2} rejected.", ipAddress, nodesByIp[ipAddress], node.Id);
                }
                else
                {
                    nodesByIp[ipAddress] = node.Id;
                }
            }
        }
        public override string ToString()
        {
            return "IP address and NodeID duplicate detector";
        }
    }
}
