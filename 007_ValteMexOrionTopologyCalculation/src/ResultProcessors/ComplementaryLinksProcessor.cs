/*
 * Cleans up a list of topology connections in place. RemoveComplementaryLinks drops partial
 * entries that a fully populated entry between the same nodes and layer already covers, checking
 * both directions through an inverted copy of each entry. MergeComplementaryLinks folds an entry
 * that has only one interface side into a partner entry that is missing the other side. Both
 * methods mutate the list they are given and return whether it changed.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Extensions;
using ValteMex.Orion.Topology.Common.Interfaces;

namespace ValteMex.Orion.Topology.Calculation.ResultProcessors
{
    public static class ComplementaryLinksProcessor
    {
        /// <summary>
        /// Removal happens only after every pair has been examined, because removing inside the
        /// nested ForEach would modify the list during enumeration.
        /// </summary>
        public static bool RemoveComplementaryLinks(List<ITopologyConnection> topologyDataEntries, ITopologyConnectionBuilder topologyConnectionBuilder)
        {
            var edgesToRemove = new List<ITopologyConnection>();

            foreach (var topologyEntry in topologyDataEntries)
            {
                // The inverted copy lets IsRedundant catch an entry recorded from the other end,
                // B→A, against this A→B entry.
                var inverted = InvertToplogyEdge(topologyEntry, topologyConnectionBuilder);

                topologyDataEntries.ForEach(e =>
                {
                    // Each entry is also compared with itself; that never matches, because a match
                    // needs edge1 with both interfaces set and edge2 with one of them null.
                    IsRedundant(topologyEntry, e, edgesToRemove);
                    IsRedundant(inverted, e, edgesToRemove);
                });
            }

            if (edgesToRemove.Any())
            {
                // Returns true when at least one redundant candidate was recorded.
                topologyDataEntries.RemoveAll(edgesToRemove.Contains);

                return true;
            }

            return false;
        }

        public static bool MergeComplementaryLinks(List<ITopologyConnection> topologyDataEntries)
        {
            int countBefore = topologyDataEntries.Count;

            // Walks backwards so that RemoveAt(i) shifts only entries that have already been
            // visited.
            for (int i = (topologyDataEntries.Count - 1); i >= 0; i--)
            {
                ITopologyConnection topologyDataEntry = topologyDataEntries[i];

                // An entry that has a source interface but no mapped interface first looks for a
                // same-direction partner that has the mapped side but not the source side.
                if (topologyDataEntry.IsOnlyMappedInterfaceEmpty())
                {
                    var mergeEdge = topologyDataEntries
                      .Where(e => e.SourceNodeID == topologyDataEntry.SourceNodeID
                                  && e.MappedNodeID == topologyDataEntry.MappedNodeID
                                  && e.IsSourceInterfaceEmpty()
                                  && e.IsMappedInterfacePopulated()).FirstOrDefaultOrderedBy(x => x.MappedInterfaceID);

                    if (mergeEdge != null)
                    {
                        mergeEdge.SourceInterfaceID = topologyDataEntry.SourceInterfaceID;
                        mergeEdge.SrcType = "Orion.NPM.Interfaces";
                        // The partner now carries both interfaces, so the current entry is
                        // dropped.
                        topologyDataEntries.RemoveAt(i);

                        continue;
                    }
                    else
                    {
                        // Failing that, it looks for a reverse-direction partner. Example: A→B
                        // with source interface 3 and B→A with source interface 9 and no mapped
                        // interface give B→A with source 9 and mapped 3, and A→B is removed.
                        mergeEdge = topologyDataEntries
                            .Where(e => e.SourceNodeID == topologyDataEntry.MappedNodeID
                                  && e.MappedNodeID == topologyDataEntry.SourceNodeID
                                  && e.IsMappedInterfaceEmpty()
                                  && e.IsSourceInterfacePopulated()).FirstOrDefaultOrderedBy(x => x.SourceInterfaceID);

                        if (mergeEdge != null)
                        {
                            mergeEdge.MappedInterfaceID = topologyDataEntry.SourceInterfaceID;
                            mergeEdge.DestType = "Orion.NPM.Interfaces";
                            topologyDataEntries.RemoveAt(i);

                            continue;
                        }
                    }
                }

                // This is the mirror case: the entry has only its mapped interface, which becomes
                // the partner's mapped side in the same direction or its source side in reverse.
                if (topologyDataEntry.IsOnlySourceInterfaceEmpty())
                {
                    var mergeEdge = topologyDataEntries
                                      .Where(e => e.SourceNodeID == topologyDataEntry.SourceNodeID
                                                  && e.MappedNodeID == topologyDataEntry.MappedNodeID
                                                  && e.IsSourceInterfacePopulated()
                                                  && e.IsMappedInterfaceEmpty()).FirstOrDefaultOrderedBy(x => x.SourceInterfaceID);

                    if (mergeEdge != null)
                    {
                        mergeEdge.MappedInterfaceID = topologyDataEntry.MappedInterfaceID;
                        mergeEdge.DestType = "Orion.NPM.Interfaces";
                        topologyDataEntries.RemoveAt(i);

                        continue;
                    }
                    else
                    {
                        mergeEdge = topologyDataEntries
                            .Where(e => e.SourceNodeID == topologyDataEntry.MappedNodeID
                                  && e.MappedNodeID == topologyDataEntry.SourceNodeID
                                  && e.IsMappedInterfacePopulated()
                                  && e.IsSourceInterfaceEmpty()).FirstOrDefaultOrderedBy(x => x.MappedInterfaceID);

                        if (mergeEdge != null)
                        {
                            mergeEdge.SourceInterfaceID = topologyDataEntry.MappedInterfaceID;
                            mergeEdge.SrcType = "Orion.NPM.Interfaces";
                            topologyDataEntries.RemoveAt(i);
                        }
                    }

                }
            }

            // True only when at least one entry was merged away.
            return countBefore > topologyDataEntries.Count;
        }

        private static bool IsRedundant(ITopologyConnection edge1, ITopologyConnection edge2, List<ITopologyConnection> edgesToRemove)
        {
            // Only edges between the same two nodes, in the same direction and on the same layer,
            // can be redundant.
            if ((edge1.SourceNodeID != edge2.SourceNodeID || edge1.MappedNodeID != edge2.MappedNodeID) || edge1.LayerType != edge2.LayerType)
            {
                return false;
            }

            // Example: edge1 A→B with interfaces 5 and 7, and edge2 A→B with interface 5 and no
            // mapped interface. edge2 adds nothing, so it is the one recorded for removal.
            var edge1MatchesEdge2 = ((edge1.SourceInterfaceID != null && edge1.MappedInterfaceID != null) &&
                                    ((edge1.SourceInterfaceID == edge2.SourceInterfaceID && edge2.MappedInterfaceID == null) ||
                                    (edge1.MappedInterfaceID == edge2.MappedInterfaceID && edge2.SourceInterfaceID == null)));

            var edge2MatchesEdge1 = ((edge2.SourceInterfaceID != null && edge2.MappedInterfaceID != null) &&
                                    ((edge2.SourceInterfaceID == edge1.SourceInterfaceID && edge1.MappedInterfaceID == null) ||
                                    (edge2.MappedInterfaceID == edge1.MappedInterfaceID && edge1.SourceInterfaceID == null)));

            if (edge1MatchesEdge2 || edge2MatchesEdge1)
            {
                // Records the less complete edge of the pair.
                edgesToRemove.Add(edge1MatchesEdge2 ? edge2 : edge1);
            }

            return edge1MatchesEdge2 || edge2MatchesEdge1;
        }

        private static ITopologyConnection InvertToplogyEdge(ITopologyConnection edge, ITopologyConnectionBuilder topologyConnectionBuilder)
        {
            // Only nodes, interfaces and LayerType are read by IsRedundant, so the other arguments
            // are neutral fillers.
            return topologyConnectionBuilder.CreateTopologyEdge(
                type: Common.Enums.TopologyConnectionType.Default,
                sourceNodeId: edge.MappedNodeID,
                targetNodeId: edge.SourceNodeID,
                sourceInterface: edge.MappedInterfaceID,
                targetInterface: edge.SourceInterfaceID,
                sourcePort: 0,
                targetMac: string.Empty,
                subnetCidr: string.Empty,
                linkType: string.Empty,
                layerType: edge.LayerType);
        }
    }
}
