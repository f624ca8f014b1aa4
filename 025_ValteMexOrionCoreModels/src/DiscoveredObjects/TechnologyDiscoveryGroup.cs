/*
 * A tree group that sits under any parent of a given type and claims discovered objects whose
 * TechnologyPollingID is in its list. The constructor sets its name, icon and order, and it starts
 * in Single selection mode. Only displayName, icon, order, SelectionDisabled and SelectionMode are
 * data members. parentType and technologyPollingIDs, which IsChildOf and IsMyGroupedObjectType
 * need, come only from the constructor. CopyGroup builds a new group from the same values and
 * selection settings.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Namespace = "http://schemas.vendor.example/2008/Orion", Name = "TechnologyDiscoveryGroup")]
    public class TechnologyDiscoveryGroup : DiscoveredObjectBase, IDiscoveredObjectGroup, IDiscoveredObjectGroupWithSelectionMode, IDiscoveredObjectWithIcon, IDiscoveredObjectTreeOrder
    {
        /// <summary>
        /// Used in IsChildOf and not serialized.
        /// </summary>
        private Type parentType;
        [DataMember]
        private string displayName;
        [DataMember]
        private string icon;
        [DataMember]
        private int order;
        /// <summary>
        /// Polling IDs this group claims, compared with exact string equality. This field is also
        /// not serialized.
        /// </summary>
        private string[] technologyPollingIDs;

        public TechnologyDiscoveryGroup(Type parentType, string displayName, string icon, int order, string[] technologyPollingIDs)
        {
            this.parentType = parentType;
            this.displayName = displayName;
            this.icon = icon;
            this.order = order;
            this.technologyPollingIDs = technologyPollingIDs;
            // New groups start in single-selection mode; CopyGroup overwrites it with the source's
            // mode.
            SelectionMode = GroupSelectionMode.Single;
        }

        #region Overrides of DiscoveredObjectBase

        public override string DisplayName
        {
            get
            {
                return displayName;
            }
        }

        #endregion

        #region Implementation of IDiscoveredGroup

        public override bool IsChildOf(IDiscoveredObject parent)
        {
            // A subclass of parentType also counts. With parentType DiscoveredNode, any
            // DiscoveredNode or derived object is a parent, and a null parent throws on GetType().
            return parentType.IsAssignableFrom(parent.GetType());
        }

        public override bool IsRootObject
        {
            get { return false; }
        }

        public override bool IsListedAsResource
        {
            get { return true; }
        }

            

        public bool IsMyGroupedObjectType(IDiscoveredObject discoveredObject)
        {
            // Objects without a polling ID, such as this group itself, are never claimed.
            var discoveredObject2 = discoveredObject as IDiscoveredObjectWithTechnology;
            if (discoveredObject2 == null)
            {
                return false;
            }
            string technologyPollingID = discoveredObject2.TechnologyPollingID;
            // For example, a list of "Core.Topology.L2" and "Core.Topology.L3" claims
            // DiscoveredLayer2 and DiscoveredLayer3 but not DiscoveredVLANs, whose ID is
            // "Core.Topology.Vlan".
            if (this.technologyPollingIDs.Contains(technologyPollingID))
            {
                return true;
            }

            return false;
        }

        #endregion

        public IDiscoveredObjectGroup CopyGroup()
        {
            // The copy receives the same polling ID array reference, not a new array, and
            // inherited base state is not copied.
            return new TechnologyDiscoveryGroup(parentType, displayName, icon, order, technologyPollingIDs) { SelectionMode = this.SelectionMode, SelectionDisabled = this.SelectionDisabled };
        }

        #region Implementation of IDiscoveredObjectGroupWithSelectionMode

        [DataMember(Name = "SD")]
        public bool SelectionDisabled
        {
            get; set;
        }

        [DataMember(Name = "SM")]
        public GroupSelectionMode SelectionMode
        {
            get; set;
        }

        #endregion

        public string Icon
        {
            get { return icon; }
        }

        public int DisplayOrder
        {
            get { return order; }
        }
    }
}
