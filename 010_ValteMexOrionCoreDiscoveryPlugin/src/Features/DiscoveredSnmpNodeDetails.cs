/*
 * Discovery feature named "SnmpNode" that wraps a DiscoveredNode and exposes its NodeID through
 * explicitly implemented INodeIdProvider members. The parameterless constructor leaves Node null,
 * in which case HasNodeId is false and GetNodeId returns null.
 */
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Core.Models.DiscoveredObjects;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Features
{
    public class DiscoveredSnmpNodeDetails : ValteMex.Orion.Discovery.Contract.Features.DiscoveredFeatureBase, ValteMex.Orion.Discovery.Contract.Interfaces.INodeIdProvider
    {
        public const string SnmpNodeFeatureName = "SnmpNode";

        public DiscoveredSnmpNodeDetails()
        {
        }

        public DiscoveredSnmpNodeDetails(ValteMex.Orion.Core.Models.DiscoveredObjects.DiscoveredNode node)
        {
            Node = node;
        }

        public ValteMex.Orion.Core.Models.DiscoveredObjects.DiscoveredNode Node { get; set; }

        public override string ElementName
        {
            get { return SnmpNodeFeatureName; }
        }

        bool ValteMex.Orion.Discovery.Contract.Interfaces.INodeIdProvider.HasNodeId
        {
            get { return Node != null; }
        }

        int ValteMex.Orion.Discovery.Contract.Interfaces.INodeIdProvider.NodeId
        {
            // Throws NullReferenceException when Node is null; check HasNodeId first or call
            // GetNodeId.
            get { return Node.NodeID; }
        }

        int? ValteMex.Orion.Discovery.Contract.Interfaces.INodeIdProvider.GetNodeId()
        {
            // This is the null-tolerant form of NodeId.
            if (Node == null)
                return null;
            return Node.NodeID;
        }
    }
}
