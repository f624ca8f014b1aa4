/*
 * Adapter that satisfies IDiscoveredNodeToEngine by passing the discovered nodes straight to the
 * static ImportHelper method and returning its node-to-engine-ID dictionary unchanged.
 */
using System.Collections.Generic;

using ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces;
using ValteMex.Orion.Core.Models.DiscoveredObjects;

using ImportHelper = ValteMex.Orion.Core.DiscoveryPlugin.ImportHelper;

namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalImplementations
{
    internal class DiscoveredNodeToEngineViaImportHelper : IDiscoveredNodeToEngine
    {
        public IDictionary<DiscoveredNode, int> MapNodesToEngine(List<DiscoveredNode> discoveredNodes)
        {
            return ImportHelper.GetEengineIdsMappingForDiscoveredNodes(discoveredNodes);
        }
    }
}
