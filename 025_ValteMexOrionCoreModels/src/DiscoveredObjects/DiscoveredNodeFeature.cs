/*
 * Abstract base for per-node polling features such as status and response time. Each subclass
 * names its poller types, polling ID, display name and icon. The base supplies the parent-node
 * link, non-root listing, parent matching by NodeID and a default order of 100. Clone rebuilds an
 * instance of the runtime type through its parameterless constructor.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Namespace = "http://schemas.vendor.example/2008/Orion", Name = "DCNF")]
    public abstract class DiscoveredNodeFeature : DiscoveredObjectBase, IDiscoveredObjectWithIcon, IDiscoveredObjectTreeOrder, IDiscoveredObjectWithTechnology
    {
        /// <summary>
        /// ParentNodeId stays at the int default of 0 here.
        /// </summary>
        public DiscoveredNodeFeature()
        {
        }

        public DiscoveredNodeFeature(DiscoveredNodeFeature src) : base(src)
        {
            ParentNodeId = src.ParentNodeId;
        }

        [DataMember(Name = "PID")]
        public int ParentNodeId
        {
            get; set;
        }

        /// <summary>
        /// Subclasses return the poller type names this feature stands for, for example two names
        /// each in the ICMP and SNMP subclasses.
        /// </summary>
        public abstract string[] PollerTypes { get; }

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
            return parent is DiscoveredNode && ((DiscoveredNode)parent).NodeID == ParentNodeId;
        }
        public abstract string TechnologyPollingID { get; }
        public abstract override string DisplayName { get; }

        #endregion

        #region IDiscoveredObjectWithIcon
        public abstract string Icon { get; }
        #endregion

        #region IDiscoveredObjectTreeOrder

        public virtual int DisplayOrder
        {
            get { return 100; }
        }

        #endregion

        public virtual DiscoveredNodeFeature Clone()
        {
            // This needs a public parameterless constructor on the concrete subclass;
            // CreateInstance throws if there is none.
            var Clone = (DiscoveredNodeFeature)Activator.CreateInstance(GetType());
            // Only ParentNodeId and IsSelected are carried over, so other base state is not
            // copied, unlike in the copy constructor.
            Clone.ParentNodeId = ParentNodeId;
            Clone.IsSelected = IsSelected;

            return Clone;
        }
    }
}
