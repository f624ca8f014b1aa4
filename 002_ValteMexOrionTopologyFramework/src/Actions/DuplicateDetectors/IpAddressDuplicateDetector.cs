/*
 * Finds an earlier node that a tested node duplicates, by looking up the tested node's IP
 * addresses in an index from IP address to node id. DetectDuplicate only reads that index, and
 * Actualize is what fills it, so a node can be matched only after Actualize has run for it. The
 * first node to register an IP keeps it, and a different node claiming the same IP later is logged
 * as an error and not recorded for that IP.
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
    public sealed class IpAddressDuplicateDetector : IDuplicateDetector
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Maps each IP address to a single node id, so one IP can never point at two nodes.
        /// </summary>
        private readonly Dictionary<IpAddress, NID> nodesByIp = new Dictionary<IpAddress, NID>();

        public Maybe<NID> DetectDuplicate(INode testedNode)
        {
            IpAddressList ipAddresses = testedNode.GetFeature(FeatureID.IP_ADDRESS_LIST).Value;

            // Collects the distinct node ids registered for any of the tested node's IPs; IPs not
            // in the index add nothing.
            var matchedNodeIds = nodesByIp.GetDistinctValuesForKeys(ipAddresses);

            if (matchedNodeIds.Count == 0) return Maybe.None<NID>();

            // An ambiguous match is logged with every node and IP involved, but it is not
            // rejected: the first id in matchedNodeIds is still returned.
            if (matchedNodeIds.Count > 1)
            {
                log.ErrorFormat($"Found more than 1 existing node matching tested node.");
                log.Info("Found nodes:");
                matchedNodeIds.WriteSequence(log.Info);
                log.Info("via following IP addresses:");
                ipAddresses.WriteSequence(log.Info);
            }

            return Maybe.Some(matchedNodeIds.First());
        }

        public void Actualize(INode node)
        {
            IpAddressList ipAddresses = node.GetFeature(FeatureID.IP_ADDRESS_LIST).Value;

            foreach (var ipAddress in ipAddresses)
            {
                if (nodesByIp.ContainsKey(ipAddress))
                {
                    // An IP already registered to this same node is skipped, and the remaining
                    // IPs in the list are still processed.
                    if (nodesByIp[ipAddress].IsEqual(node.Id)) continue;
                    // The existing owner is left in place, and the loop goes on with the node's
                    // other IPs. For example, a node B with IPs x and y, where x already belongs
                    // to A, gets this error for x while y is still mapped to B.
                    log.ErrorFormat("IpAddress '{0}' already registered for node {1}. Proposed node {2} rejected.", ipAddress, nodesByIp[ipAddress], node.Id);
                }
                else
                {
                    nodesByIp[ipAddress] = node.Id;
                }
            }
        }
        public override string ToString()
        {
            return "IP address duplicate detector";
        }
    }
}
