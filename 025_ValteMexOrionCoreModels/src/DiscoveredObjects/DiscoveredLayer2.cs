/*
 * Describes a discovered layer-2 topology resource owned by one node, identified by ParentNodeId.
 * It is always listed as a resource and never a root. Its display name resource and icon are the
 * same ones TechnologyTopologyL2 uses, and its polling ID "Core.Topology.L2" lets a
 * TechnologyDiscoveryGroup claim it.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Namespace = "http://schemas.vendor.example/2008/Orion", Name = "L2")]
    public class DiscoveredLayer2 : DiscoveredObjectBase, IDiscoveredObjectWithIcon, IDiscoveredObjectTreeOrder, IDiscoveredObjectWithTechnology
    {
        public DiscoveredLayer2()
        {
            // An unset parent ID of 0 makes IsChildOf accept only a node whose NodeID is 0.
            ParentNodeId = 0;
        }

        public DiscoveredLayer2(DiscoveredLayer2 obj) : base(obj)
        {
            ParentNodeId = obj.ParentNodeId;
        }

        [DataMember(Name = "PID")]
        public int ParentNodeId
        {
            get; set;
        }

        public override bool IsRootObject
        {
            get { return false; }
        }
        public override bool IsListedAsResource
        {
            get { return true; }
        }
        public override bool IsChildOf(IDiscoveredObject parent)
        {
            // The match is by ID value alone, so two distinct DiscoveredNode objects with equal
            // NodeID both count as parents.
            return parent is DiscoveredNode && ((DiscoveredNode)parent).NodeID == ParentNodeId;
        }
        public override string DisplayName
        {
            get
            {
                return Strings.Resources.LIBCODE_TM0_19;
            }
        }

        #region IDiscoveredObjectWithIcon implementation

        public string Icon
        {
            get { return "/Orion/images/TopologyItems/icon_direct.png"; }
        }

        #endregion

        #region IDiscoveredObjectTreeOrder

        public int DisplayOrder
        {
            get { return 100; }
        }
        #endregion

        public string TechnologyPollingID
        {
            get
            {
                // The grouping code compares this string ordinally, so changing it detaches the
                // object from its group.
                return "Core.Topology.L2";
            }
        }
    }
}
