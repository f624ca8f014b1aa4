/*
 * Declares reading nodes by ID or all at once, optionally with interfaces and volumes, and
 * updating a node either whole or by properties.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces
{
    internal interface INodeBLDAL
    {
        Core.Common.Models.Node GetNode(int nodeId);
        Core.Common.Models.Node GetNodeWithOptions(int nodeId, bool includeInterfaces, bool includeVolumes);
        void UpdateNode(Core.Common.Models.Node node);
        Nodes GetNodes(bool includeInterfaces, bool includeVolumes);
        /// <summary>
        /// Overload that updates a node by its ID from property names mapped to values.
        /// </summary>
        void UpdateNode(IDictionary<string, object> properties, int nodeId);
    }
}
