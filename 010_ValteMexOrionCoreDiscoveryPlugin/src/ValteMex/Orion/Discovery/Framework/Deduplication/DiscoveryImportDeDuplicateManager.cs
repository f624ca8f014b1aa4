/*
 * Combines a set of import duplicate detectors into one verdict for a discovered node. The
 * constructor keeps detectors in ascending Priority order and drops those with Priority 0.
 * IsDuplicate then asks each in turn and returns at once on an authoritative answer. Otherwise it
 * sums every vote and merges the duplicate Orion nodes reported by detectors that voted positive.
 * Create is a factory returning the same object through its interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValteMex.Logging;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Discovery.Contract.Models;
using ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Discovery.Framework.Deduplication
{
    internal sealed class DiscoveryImportDeDuplicateManager : IDiscoveryImportDeDuplicateManager
    {
        private static readonly Log log = new Log();

        internal readonly List<IImportDuplicateDetector> deduplicators;

        public static IDiscoveryImportDeDuplicateManager Create(IEnumerable<IImportDuplicateDetector> deduplicators)
        {
            return new DiscoveryImportDeDuplicateManager(deduplicators);
        }

        internal DiscoveryImportDeDuplicateManager(IEnumerable<IImportDuplicateDetector> deduplicators)
        {
            if (deduplicators == null) 
                throw new ArgumentNullException("deduplicators");

            // OrderBy is stable, so detectors sharing a priority keep their supplied order; the
            // Where after it removes every priority-0 detector.
            this.deduplicators =
                deduplicators.OrderBy(item => item.Priority).Where(item => item.Priority != 0).ToList();

            if (log.IsDebugEnabled)
            {
                // The logged count is taken from the supplied sequence, so it includes detectors
                // dropped for priority 0.
                log.DebugFormat("Created result manager with {0} deduplicators", deduplicators.Count());
            }
        }

        public DuplicateDetectorResult IsDuplicate(DiscoveredNode discoveredNode)
        {
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Starting de-duplication for discovered node {0}:{1}", discoveredNode.NodeID, discoveredNode.IP);
            }

            var totalTestResult = 0;
            var duplicateNodes = new Dictionary<int, DuplicateNodeInfo>();
            foreach (var deduplicator in this.deduplicators)
            {
                DuplicateDetectorResult testResult;
                // A detector that throws or returns null is logged and skipped, contributing
                // neither a vote nor duplicate nodes.
                try
                {
                    testResult = deduplicator.IsDuplicate(discoveredNode.NodeID);
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("discovered node {0}:{1}", discoveredNode.NodeID, discoveredNode.IP);
                    log.Error("Duplication failed for deduplicator " + deduplicator, ex);
                    continue;
                }

                if (testResult == null)
                {
                    log.ErrorFormat("discovered node {0}:{1}", discoveredNode.NodeID, discoveredNode.IP);
                    log.Error("Invalid result from deduplicator " + deduplicator);
                    continue;
                }

                if (log.IsDebugEnabled)
                {
                    log.DebugFormat("{0} voted: {1}", deduplicator, testResult.VoteResult);
                }

                // An authoritative result is returned as is, discarding votes and matches gathered
                // from detectors earlier in the order and skipping later ones.
                if (testResult.IsAuthoritative)
                {
                    log.InfoFormat("Duplicate detector {0} has used authoritative vote.", deduplicator);
                    return testResult;
                }

                // Votes of zero or below still change the total but contribute no duplicate nodes.
                totalTestResult += testResult.VoteResult;
                if (testResult.VoteResult <= 0)
                {
                    log.DebugFormat("Duplicate with discovered node {0} not detected by detector " + deduplicator, discoveredNode.IP);
                    continue;
                }
                
                log.DebugFormat("Duplicate with discovered node {0} has been detected by detector " + deduplicator, discoveredNode.IP);
                
                foreach (var node in testResult.DuplicateNodes)
                {
                    DuplicateNodeInfo previousMatch;
                    // Matches are keyed by Orion node ID; a later match replaces an earlier one
                    // only with a strictly higher MatchIndex, so ties keep the first.
                    if (duplicateNodes.TryGetValue(node.OrionNodeID, out previousMatch))
                    {
                        if (previousMatch.MatchIndex < node.MatchIndex)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.DebugFormat("{0} found better match for Discovered Node {1} in Orion Node {2}, increasing MatchIndex from {3} to {4}",
                                                              deduplicator, discoveredNode.NodeID, node.OrionNodeID, previousMatch.MatchIndex, node.MatchIndex);
                            }
                            duplicateNodes[node.OrionNodeID] = node;
                        }
                    }
                    else
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.DebugFormat("{0} found duplicate for Discovered Node {1} in Orion Node {2} with MatchIndex {3}",
                                                          deduplicator, discoveredNode.NodeID, node.OrionNodeID, node.MatchIndex);
                        }
                        duplicateNodes.Add(node.OrionNodeID, node);
                    }
                }
            }

            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Vote result: {0}", totalTestResult);
            }

            // Example: votes of 2 (node 5, index 1), then -1, then 1 (node 5, index 3; node 7,
            // index 2) give a total of 2, with node 5 at index 3 and node 7 at index 2.
            return new DuplicateDetectorResult(false, totalTestResult, duplicateNodes.Values);
        }
    }
}
