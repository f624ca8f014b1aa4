using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Discovery.Contract.Features;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Features
{
    /// <summary>
    /// A record for a device that answered ping, which can also report the stored identifier of its
    /// node.
    /// </summary>
    public class DiscoveredIcmpNodeDetails : DiscoveredFeatureBase, INodeIdProvider
    {
        /// <summary>
        /// Determines discovered ICMP node feature
        /// </summary>
        public const string SnmpNodeFeatureName = "IcmpNode";

        public DiscoveredIcmpNodeDetails() { }

        public DiscoveredIcmpNodeDetails(DiscoveredNode node)
        {
            this.Node = node;
        }

        /// <summary>
        /// May be null; HasNodeId and GetNodeId handle that, while NodeId requires a node to be
        /// set.
        /// </summary>
        public DiscoveredNode Node { get; set; }

        public override string ElementName
        {
            get { return SnmpNodeFeatureName; }
        }

        #region Implementation of INodeIdProvider

        /// <summary>
        /// Gets a value indicating whether the discovered node has node id.
        /// </summary>
        bool INodeIdProvider.HasNodeId => Node != null;


        /// <summary>
        /// Gets the node id.
        /// </summary>
        int INodeIdProvider.NodeId => Node.NodeID;


        /// <summary>
        /// Gets the node id.
        /// </summary>
        int? INodeIdProvider.GetNodeId() => Node?.NodeID;

        #endregion
    }
}
