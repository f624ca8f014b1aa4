/*
 * Names three outcomes of an attempted update to a node.
 */
namespace ValteMex.Orion.Core.DiscoveryPlugin
{
    internal enum NodeUpdateType
    {
        Updated, UpdateNotNeeded, UpdateForbiddenIncompatibleTechnology
    }
}
