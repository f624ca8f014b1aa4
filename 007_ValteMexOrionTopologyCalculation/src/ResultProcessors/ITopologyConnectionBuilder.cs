/*
 * Contract for building one topology connection between a source and a target node. The inputs are
 * a connection type, the node IDs, optional interface IDs, a source port, a target MAC, a subnet
 * CIDR, link and layer type strings, and a shadow flag for each node.
 */
using ValteMex.Orion.Topology.Common.Enums;
using ValteMex.Orion.Topology.Common.Interfaces;

namespace ValteMex.Orion.Topology.Calculation.ResultProcessors
{
    public interface ITopologyConnectionBuilder
    {
        /// <summary>
        /// Only the interface IDs may be null. TopologyConnectionExtensions treats null and zero
        /// interface IDs alike as empty. Both shadow flags default to false, so callers can leave
        /// them out.
        /// </summary>
        ITopologyConnection CreateTopologyEdge(TopologyConnectionType type,
                                               int sourceNodeId,
                                               int targetNodeId,
                                               int? sourceInterface,
                                               int? targetInterface,
                                               int sourcePort,
                                               string targetMac,
                                               string subnetCidr,
                                               string linkType,
                                               string layerType,
                                               bool isSrcNodeShadow = false,
                                               bool isTargetNodeShadow = false);
    }
}
