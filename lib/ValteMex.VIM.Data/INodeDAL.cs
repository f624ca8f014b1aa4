/*
 * Declares reading a node and writing its details or entity type.
 */
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Data
{
    public interface INodeDAL
    {
        Node GetNode(int nodeId);

        void UpdateNode(Node node);

        void UpdateEntityType(int nodeId, string entityType);
    }
}
