/*
 * Marks a node as a duplicate of an earlier node when their NetworkSegment features intersect.
 * Actualize records each node's segment under its node ID. DetectDuplicate compares the tested
 * node's segment with the recorded ones and returns the first intersecting node's ID, logging a
 * warning. Detection only sees nodes that were actualized earlier, so call order decides what can
 * match. Nodes without the feature are never recorded and never flagged.
 */
using System.Collections.Generic;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Deduplicators
{
    internal sealed class NetworkSegmentDeduplicator : IDuplicateDetector
    {
        /// <summary>
        /// Holds the latest segment for each node ID; shown code only adds or replaces entries and
        /// never removes them.
        /// </summary>
        private readonly Dictionary<NID, NetworkSegment> knownSegments = new Dictionary<NID, NetworkSegment>();
        private static readonly Log log = new Log();

        public Maybe<NID> DetectDuplicate(INode testedNode)
        {
            var testedNodeSegments = testedNode.GetFeature<NetworkSegment>(NtmKnownTopologyFeatures.NetworkSegment);

            if (testedNodeSegments.IsNone)
            {
                return Maybe.None<NID>();
            }

            // If the tested node was already actualized, its own entry is compared too. When
            // several entries intersect, the one returned depends on dictionary enumeration order.
            foreach (var knownSegment in knownSegments)
            {
                if (knownSegment.Value.IsIntersected(testedNodeSegments.Value))
                {
                    log.WarnFormat("Tested node {0} detected as duplicate for {1}", testedNode.Id, knownSegment.Key.Value);
                    return Maybe<NID>.Some(knownSegment.Key);
                }
            }

            return Maybe.None<NID>();
        }

        public void Actualize(INode node)
        {
            var networkSegment = node.GetFeature<NetworkSegment>(NtmKnownTopologyFeatures.NetworkSegment);

            if (networkSegment.IsNone)
            {
                return;
            }

            // A later segment for the same node replaces the earlier one instead of throwing on a
            // duplicate key.
            if (knownSegments.ContainsKey(node.Id))
            {
                knownSegments[node.Id] = networkSegment.Value;
            }
            else
            {
                knownSegments.Add(node.Id, networkSegment.Value);
            }
        }
    }
}
