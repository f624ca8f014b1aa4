/*
 * Declares adding a node with its polling, collection and rediscovery intervals, returning a bool.
 */
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces
{
    internal interface IAddNode
    {
        bool AddNode(Node node, int polInterval, int topologyCollectionn, int statCollection, int rediscoveryInterval, bool insertOrUpdate);
    }
}
