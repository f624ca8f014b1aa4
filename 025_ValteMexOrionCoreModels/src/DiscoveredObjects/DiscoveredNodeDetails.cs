/*
 * Represents the node-details resource found for a node, tied to it through ParentNodeId. It is
 * always listed, never a root, shown with a fixed icon and an order of 100. It is grouped by the
 * polling ID "Core.Node.NodeDetails", which TechnologyDiscoveryGroup checks in
 * IsMyGroupedObjectType.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Namespace = "http://schemas.vendor.example/2008/Orion", Name = "DND")]
    public class DiscoveredNodeDetails : DiscoveredObjectBase, IDiscoveredObjectWithIcon, IDiscoveredObjectTreeOrder, IDiscoveredObjectWithTechnology
    {
        public DiscoveredNodeDetails()
        {
            // With the default ID of 0, IsChildOf accepts only a DiscoveredNode whose NodeID is 0.
            ParentNodeId = 0;
        }

        public DiscoveredNodeDetails(DiscoveredNodeDetails obj) : base(obj)
        {
            // The base constructor copies the inherited state, and this line adds the parent link.
            ParentNodeId = obj.ParentNodeId;
        }

        [DataMember(Name = "PID")]
        public int ParentNodeId
        {
            get; set;
        }

        #region Implementation of IDiscoveredObject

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
            // Returns false for null or for any parent that is not a DiscoveredNode, because the
            // is test comes before the cast.
            return parent is DiscoveredNode && ((DiscoveredNode)parent).NodeID == ParentNodeId;
        }
        public override string DisplayName
        {
            get
            {
                return Strings.Resources.LIBCODE_ZB0_1;
            }
        }

        #endregion

        #region IDiscoveredObjectWithIcon implementation

        public string Icon
        {
            get { return "/NetPerfmon/images/nodedetails.gif"; }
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
                return "Core.Node.NodeDetails";
            }
        }
    }
}
