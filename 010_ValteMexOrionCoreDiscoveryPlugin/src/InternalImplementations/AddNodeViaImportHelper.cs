/*
 * Implements IAddNode by passing every argument unchanged to ImportHelper.AddNode and returning
 * its result.
 */
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces;

namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalImplementations
{
    internal class AddNodeViaImportHelper : IAddNode
    {

        public bool AddNode(Node node, int polInterval, int topologyCollection, int statCollection, int rediscoveryInterval, bool insertOrUpdate)
        {
            return ImportHelper.AddNode(node, polInterval, topologyCollection, statCollection, rediscoveryInterval, insertOrUpdate);
        }
    }
}
