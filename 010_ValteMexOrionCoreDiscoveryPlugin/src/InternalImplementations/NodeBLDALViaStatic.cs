/*
 * Adapter exposing the static NodeBLDAL calls through the INodeBLDAL interface. Each method
 * forwards its arguments unchanged and returns the static call's result, so callers can depend on
 * the interface instead of the static class.
 */
using System.Collections.Generic;

using ValteMex.Orion.Core.BusinessLayer.DAL;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces;

namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalImplementations
{
    internal class NodeBLDALViaStatic : INodeBLDAL
    {
        public Node GetNode(int nodeId)
        {
            return NodeBLDAL.GetNode(nodeId);
        }

        public Node GetNodeWithOptions(int nodeId, bool includeInterfaces, bool includeVolumes)
        {
            return NodeBLDAL.GetNodeWithOptions(nodeId, includeInterfaces, includeVolumes);
        }

        public void UpdateNode(Node node)
        {
            NodeBLDAL.UpdateNode(node);
        }

        public Nodes GetNodes(bool includeInterfaces, bool includeVolumes)
        {
            return NodeBLDAL.GetNodes(includeInterfaces, includeVolumes);
        }

        /// <summary>
        /// This UpdateNode overload maps to NodeBLDAL.UpdateNodeProperty, which takes the property
        /// dictionary before the node ID.
        /// </summary>
        public void UpdateNode(IDictionary<string, object> properties, int nodeId)
        {
            NodeBLDAL.UpdateNodeProperty(properties, nodeId);
        }
    }
}
