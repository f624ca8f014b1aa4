/*
 * Discovery feature that wraps a DiscoveredNode with an optional Windows version and reports the
 * element name "WmiNode". Like the SNMP variant, it exposes the node's id through explicit
 * INodeIdProvider members that depend on Node being set.
 */
using System;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Features
{
    public class DiscoveredWmiNodeDetails : ValteMex.Orion.Discovery.Contract.Features.DiscoveredFeatureBase, ValteMex.Orion.Discovery.Contract.Interfaces.INodeIdProvider
    {
        /// <summary>
        /// The constant holds "WmiNode" despite its name, and it is what ElementName returns.
        /// </summary>
        public const string SnmpNodeFeatureName = "WmiNode";

        public DiscoveredWmiNodeDetails()
        {
        }

        public DiscoveredWmiNodeDetails(ValteMex.Orion.Core.Models.DiscoveredObjects.DiscoveredNode node)
        {
            Node = node;
        }

        public ValteMex.Orion.Core.Models.DiscoveredObjects.DiscoveredNode Node { get; set; }

        public Version WinVersion { get; set; }

        public override string ElementName
        {
            get
            {
                return SnmpNodeFeatureName;
            }
        }

        bool ValteMex.Orion.Discovery.Contract.Interfaces.INodeIdProvider.HasNodeId
        {
            get { return Node != null; }
        }

        int ValteMex.Orion.Discovery.Contract.Interfaces.INodeIdProvider.NodeId
        {
            // Throws NullReferenceException when Node is null; HasNodeId and GetNodeId guard
            // against that.
            get { return Node.NodeID; }
        }

        int? ValteMex.Orion.Discovery.Contract.Interfaces.INodeIdProvider.GetNodeId()
        {
            if (Node == null)
                return null;
            return Node.NodeID;
        }
    }
}
