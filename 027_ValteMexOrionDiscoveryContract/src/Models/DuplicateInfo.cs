/*
 * A plain mutable struct, so a default instance has both IDs at zero and a null attribute.
 */
namespace ValteMex.Orion.Discovery.Contract.Models
{
    public struct DuplicateInfo
    {
        public int DiscoveredNodeID;
        public int NodeID;
        public string DiscoveredUniqueAttribute;
    }
}
