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
    /// Matches a tested node to an already registered node through any shared STP bridge ID; the
    /// first node to claim a bridge ID keeps it.
    /// </summary>
    public sealed class StpBridgeIdDuplicateDetector : IDuplicateDetector
    {
        private static readonly Log log = new Log();

        private readonly Dictionary<StpBridgeID, NID> nodesByBridgeId = new Dictionary<StpBridgeID, NID>();

        public Maybe<NID> DetectDuplicate(INode testedNode)
        {
            var bridgeIds = testedNode.GetFeature(FeatureID.STP_BRIDGE_ID_LIST).ToSequence();

            // A node listing several bridge IDs can reach several registered nodes here, each
            // counted once however many of its IDs matched.
            var matchedNodeIds = nodesByBridgeId.GetDistinctValuesForKeys(bridgeIds);

            if (matchedNodeIds.Count == 0) return Maybe.None<NID>();

            // Several matches are only logged, not treated as a failure; one of them is still
            // returned below.
            if (matchedNodeIds.Count > 1)
            {
                log.ErrorFormat("Found more than 1 existing node matching tested node.");
                log.Info("Found nodes:");
                matchedNodeIds.WriteSequence(log.Info);
                log.Info("via following STP bridge IDs:");
                bridgeIds.WriteSequence(log.Info);
            }

            // When several nodes match, which one wins depends on the order
            // GetDistinctValuesForKeys returns them in.
            return Maybe.Some(matchedNodeIds.First());
        }

        /// <summary>
        /// Each bridge ID stays with its first owner. A later, different node is logged and skipped
        /// for that ID only, while its unclaimed IDs are still registered to it.
        /// </summary>
        public void Actualize(INode node)
        {
            foreach (var bridgeId in node.GetFeature(FeatureID.STP_BRIDGE_ID_LIST).ToSequence())
            {
                NID existing;
                if (nodesByBridgeId.TryGetValue(bridgeId, out existing))
                {
                    // Registering the same node again changes nothing and logs nothing.
                    if (!existing.IsEqual(node.Id))
                    {
                        log.ErrorFormat("StpBridgeID '{0}' already registered for node {1}. Proposed node {2} rejected.", bridgeId, existing, node.Id);
                    }
                }
                else
                {
                    nodesByBridgeId[bridgeId] = node.Id;
                }
            }
        }

        public override string ToString()
        {
            return "STP bridge ID duplicate detector";
        }
    }
}
