using ValteMex.Orion.Topology.Common.Enums;
using ValteMex.Orion.Topology.Common.Interfaces;
using ValteMex.Orion.Topology.Common.Models;

namespace ValteMex.Orion.Topology.Calculation.ResultProcessors
{
    /// <summary>
    /// Builds the stored form of a connection. An end with a known interface is an interface end,
    /// otherwise a node end; the source node is the one whose data gave the connection.
    /// </summary>
    public class TopologyConnectionBuilder : ITopologyConnectionBuilder
    {
        private const string InterfaceType = "Orion.NPM.Interfaces";
        private const string NodeType = "Orion.Nodes";

        public ITopologyConnection CreateTopologyEdge(TopologyConnectionType type, int sourceNodeId, int targetNodeId, int? sourceInterface, int? targetInterface, int sourcePort, string targetMac, string subnetCidr, string linkType, string layerType, bool isSrcNodeShadow = false, bool isTargetNodeShadow = false)
        {
            return new TopologyConnection
            {
                ConnectionType = type,
                SourceNodeID = sourceNodeId,
                MappedNodeID = targetNodeId,
                DataSourceNodeID = sourceNodeId,
                SourceInterfaceID = sourceInterface,
                MappedInterfaceID = targetInterface,
                SourcePort = sourcePort,
                TargetMac = targetMac,
                SubnetCidr = subnetCidr,
                LinkType = linkType,
                LayerType = layerType,
                SrcType = sourceInterface.HasValue ? InterfaceType : NodeType,
                DestType = targetInterface.HasValue ? InterfaceType : NodeType,
                IsSourceNodeShadow = isSrcNodeShadow,
                IsMappedNodeShadow = isTargetNodeShadow
            };
        }
    }
}
