/*
 * Declares a single matching step that takes an engine ID, a primary duplicate detector, a
 * deduplication manager, two cross-engine switches and a discovered node, and returns a match
 * result.
 */
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Core.Models.DiscoveredObjects;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Deduplication
{
    internal interface IDiscoveredNodeIdentityFinder
    {
        DiscoveredNodeIdentityResultResult Match(int engineID,
            IImportDuplicateDetector primaryDuplicateDetector,
            IDiscoveryImportDeDuplicateManager deduplicationManager,
            bool allowImportWhenSameIpOnAnotherEngine,
            bool allowCrossEngineNodeUpdates,
            DiscoveredNode discoveredNode);
    }
}
