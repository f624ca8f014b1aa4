/*
 * Models a discovered CPU-and-memory resource that sits under a discovered node. It links to that
 * node only through the node ID in ParentNodeId, and it reports itself as a listed resource that
 * is not a root. It also supplies a fixed icon, a tree order of 100 and a technology polling ID
 * that a TechnologyDiscoveryGroup can match on.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Namespace = "http://schemas.vendor.example/2008/Orion", Name = "DCM")]
    public class DiscoveredCpuAndMemory : DiscoveredObjectBase, IDiscoveredObjectWithIcon, IDiscoveredObjectTreeOrder, IDiscoveredObjectWithTechnology
    {
        public DiscoveredCpuAndMemory()
        {
            // Until the ID is set, IsChildOf matches only a DiscoveredNode whose NodeID is 0.
            ParentNodeId = 0;
        }

        public DiscoveredCpuAndMemory(DiscoveredCpuAndMemory obj) : base(obj)
        {
            // The base constructor copies the shared state first; only the parent link is added
            // here.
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
            // A parent that is not a DiscoveredNode yields false, and so does null, because the is
            // test fails before the cast runs.
            return parent is DiscoveredNode && ((DiscoveredNode)parent).NodeID == ParentNodeId;
        }
        public override string DisplayName
        {
            get
            {
                return Strings.Resources.LIBCODE_MD0_02;
            }
        }

        #endregion

        #region IDiscoveredObjectWithIcon implementation

        public string Icon
        {
            get { return "/NetPerfmon/images/Volumes/RAM.gif"; }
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
                // TechnologyDiscoveryGroup.IsMyGroupedObjectType compares exactly this string
                // against its list.
                return "Core.Node.CpuAndMemory";
            }
        }
    }
}
