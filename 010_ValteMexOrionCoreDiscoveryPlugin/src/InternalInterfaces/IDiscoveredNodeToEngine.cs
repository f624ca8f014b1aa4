using System.Collections.Generic;
using ValteMex.Orion.Core.Models.DiscoveredObjects;

namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces
{
    /// <summary>
    /// Maps discovered node to Orion engine
    /// </summary>
    internal interface IDiscoveredNodeToEngine
    {
        /// <summary>
        /// Associate discovered node to engine
        /// </summary>
        /// <param name="discoveredNodes">List of discovered nodes to be mapped</param>
        /// <returns>Dictionary of engine ids indexed by discovered node</returns>
        IDictionary<DiscoveredNode, int> MapNodesToEngine(List<DiscoveredNode> discoveredNodes);
    }
}
