/*
 * Decides, for one discovered node, which existing Orion node it matches and whether a new node
 * may be created for it. The primary duplicate detector is queried by the node's ID and supplies
 * its duplicate entries when it votes positively; the deduplication manager inspects the whole
 * node and picks a best match, preferring the given engine and, if cross-engine updates are
 * allowed, falling back to any engine. Both sources are then merged into one result of match ID
 * and engine flags. The class holds no state besides its static log, so each call stands on its
 * own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Common.Utility;
using ValteMex.Logging;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.Models;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Deduplication
{
    class DiscoveredNodeIdentityFinder : IDiscoveredNodeIdentityFinder
    {
        public static readonly Log log = new Log();

        public DiscoveredNodeIdentityResultResult Match(
            int engineID, 
            IImportDuplicateDetector primaryDuplicateDetector,
            IDiscoveryImportDeDuplicateManager deduplicationManager,
            bool allowImportWhenSameIpOnAnotherEngine,
            bool allowCrossEngineNodeUpdates,
            DiscoveredNode discoveredNode)
        {
            // The node is checked first because its NodeID is read straight after and serves as
            // the key for the primary detector.
            ParameterCheck.IsNotNull(discoveredNode, "discoveredNode", "Discovered node must be provided.");

            var filterDetector = primaryDuplicateDetector;
            var matchingNodeId = discoveredNode.NodeID;
            var existingNetObjectsFound = new List<DuplicateNodeInfo>();

            if (filterDetector != null)
            {
                // A failure in the primary detector is logged and swallowed, so matching goes on
                // with the deduplication manager alone; the manager's call below is not wrapped,
                // so its exceptions reach the caller.
                try
                {
                    var result = filterDetector.IsDuplicate(matchingNodeId);
                    // Only a vote above zero counts; zero or a negative vote leaves the list
                    // empty, as if nothing matched.
                    if (result.VoteResult > 0)
                    {
                        existingNetObjectsFound.AddRange(result.DuplicateNodes);
                    }
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Failed to perform IP Address match against Orion Nodes for DiscoveredNode {0}. {1}", matchingNodeId,
                        ex);
                }
            }

            int existingNetObjectId = 0;
            bool existsByPhysicalMatch = false;

            if (deduplicationManager != null)
            {
                var dedupIdentity = deduplicationManager.IsDuplicate(discoveredNode);
                if (dedupIdentity.IsDuplicate)
                {
                    // True when any duplicate sits on another engine, even if another duplicate
                    // also sits on this engine; it later blocks creation regardless of
                    // allowImportWhenSameIpOnAnotherEngine.
                    existsByPhysicalMatch = dedupIdentity.DuplicateNodes.Any(it => it.EngineID != engineID);
                    var itemIdentity = dedupIdentity.LookupBestMatch(engineID);
                    if (itemIdentity.HasValue)
                    {
                        existingNetObjectId = itemIdentity.Value.OrionNodeID;
                    }
                    else
                    {
                        if (log.IsInfoEnabled)
                            log.InfoFormat(
                                "Unable to find best Orion Node match for DiscoveredNode {0} which was identified as duplicate (EngineID {1})",
                                matchingNodeId, engineID);

                        // Without cross-engine updates a duplicate with no match on this engine
                        // leaves existingNetObjectId at 0, so only the primary detector's entries
                        // can still supply an ID.
                        if (allowCrossEngineNodeUpdates)
                        {
                            itemIdentity = dedupIdentity.LookupBestMatch();
                            if (itemIdentity.HasValue)
                            {
                                existingNetObjectId = itemIdentity.Value.OrionNodeID;
                            }
                            else
                            {
                                log.ErrorFormat("Unable to find best Orion Node match for DiscoveredNode {0} which was identified as duplicate (EngineID All)", matchingNodeId);
                            }
                        }
                    }
                }
            }

            var foundOnDifferentEngine = existingNetObjectsFound.Any(n => n.EngineID != engineID) || existsByPhysicalMatch;
            var foundOnCurrentEngine = existingNetObjectsFound.Any(n => n.EngineID == engineID);
            // && binds tighter than ||, so this reads !foundOnDifferentEngine || (allow flag &&
            // !existsByPhysicalMatch). Example: a detector hit on engine 2 while running on engine
            // 1, with the flag set and no physical match, gives false || (true && true), so
            // creation is allowed; with a physical match it is refused.
            var allowImport = !foundOnDifferentEngine || allowImportWhenSameIpOnAnotherEngine && !existsByPhysicalMatch;

            // The detector's entries fill in the ID only when the deduplication manager produced
            // none, so a manager match always takes precedence.
            if (existingNetObjectId <= 0)
            {
                if (foundOnCurrentEngine)
                {
                    // foundOnCurrentEngine guarantees at least one entry on this engine, so the
                    // first one's Orion node ID is taken.
                    existingNetObjectId = existingNetObjectsFound.Where(n => n.EngineID == engineID).Select(n => n.OrionNodeID).FirstOrDefault();
                }
            }

            var r = new DiscoveredNodeIdentityResultResult()
            {
                BestOrionNodeIdMatch = existingNetObjectId <= 0 ? default(int?) : existingNetObjectId ,
                AllowedToCreateNewNode = allowImport,
                SameNodeOnCurrentEngine = foundOnCurrentEngine,
                SameNodeOnDifferentEngine = foundOnDifferentEngine,
                SameNodeOnDifferentEngineByPhysicalMatch = existsByPhysicalMatch
            };

            return r;
        }
    }
}
