/*
 * Holds the VLANs discovered on one node: VLAN ID and name pairs, plus port mappings that tie a
 * VLAN ID to an interface index and port type. The object starts as not listed as a resource. Only
 * ShowVlanLine turns that on, and the copy constructor resets it instead of copying it. VLANItem
 * and PortMapItem give value equality and deep copying through Clone, which the copy constructor
 * uses so that copies do not share item objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Namespace = "http://schemas.vendor.example/2008/Orion", Name = "DVLAN")]
    public class DiscoveredVLANs : DiscoveredObjectBase, IDiscoveredObjectWithIcon, IDiscoveredObjectTreeOrder, IDiscoveredObjectWithTechnology 
    {
        public DiscoveredVLANs()
        {
            VlanItems = new List<VLANItem>();
            PortMapItems = new List<PortMapItem>();
            // Hidden by default; a caller must invoke ShowVlanLine to list the VLANs.
            _isListedAsResource = false;
        }

        public DiscoveredVLANs(DiscoveredVLANs v) : base(v)
        {
            ParentNodeId = v.ParentNodeId;
            // Each item is cloned into a new list; a null source list makes Select throw
            // ArgumentNullException.
            VlanItems = v.VlanItems.Select(i => (VLANItem) i.Clone()).ToList();
            PortMapItems = v.PortMapItems.Select(i => (PortMapItem) i.Clone()).ToList();
            // The copy starts hidden again even if the source had ShowVlanLine applied.
            _isListedAsResource = false;
        }
        
        [DataMember(Name = "PID")]
        public int ParentNodeId { get; set; }
        
        [DataMember(Name = "V")]
        public List<VLANItem> VlanItems { get; set; }

        [DataMember(Name = "P")]
        public List<PortMapItem> PortMapItems { get; set; }

        #region Implementation of IDiscoveredObject

        public override bool IsRootObject
        {
            get { return false; }
        }

        /// <summary>
        /// This field is not a DataMember, so a data-contract round trip does not carry the flag.
        /// </summary>
        private bool _isListedAsResource;

        public override bool IsListedAsResource
        {
            get { return _isListedAsResource; }            
        }

        public override bool IsChildOf(IDiscoveredObject parent)
        {
            // Matches by NodeID value only; a null parent or a parent of another type returns
            // false.
            return parent is DiscoveredNode && ((DiscoveredNode)parent).NodeID == ParentNodeId;
        }

        public override string DisplayName
        {
            get
            {
                return Strings.Resources.LIBCODE_PS1_1;
            }
        }
        #endregion

        #region IDiscoveredObjectWithIcon implementation

        public string Icon
        {
            get { return "/Orion/images/TopologyItems/icon_vlan.png"; }
        }

        #endregion

        #region IDiscoveredObjectTreeOrder

        public int DisplayOrder
        {
            get { return 100; }
        }

        /// <summary>
        /// Marks the VLANs to be listed as a resource.
        /// </summary>
        public void ShowVlanLine()
        {
            _isListedAsResource = true;
        }

        #endregion

        public string TechnologyPollingID
        {
            get
            {
                // TechnologyDiscoveryGroup matches this string exactly when deciding which group
                // owns the object.
                return "Core.Topology.Vlan";
            }
        }
    }

    /// <summary>
    /// One VLAN identified by ID and name; equality uses both fields.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.vendor.example/2008/Orion", Name = "VI")]
    public class VLANItem : System.ICloneable
    {
        [DataMember(Name = "ID")]
        public int Id { get; set; }

        /// <summary>
        /// A null name is left out of serialized output because of EmitDefaultValue = false.
        /// </summary>
        [DataMember(Name = "N", EmitDefaultValue = false)]
        public string Name { get; set; }

        #region Implementation of ICloneable

        public object Clone()
        {
            return new VLANItem { Id = Id, Name = Name };
        }

        #endregion

        public override bool Equals(object obj)
        {
            // The exact type test means a subclass instance never equals a VLANItem.
            if (obj == null || obj.GetType() != typeof(VLANItem)) return false;

            var v = obj as VLANItem;

            // String == compares ordinally, and two null names count as equal.
            return v.Id == Id && v.Name == Name;
        }

        public override int GetHashCode()
        {
            // A null name adds 0, so Id 10 with no name hashes to 10.
            return Id.GetHashCode() + (Name == null ? 0 : Name.GetHashCode());
        }
    }

    /// <summary>
    /// This is basically a ValueTuple
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.vendor.example/2008/Orion", Name = "PMI")]
    public class PortMapItem : System.ICloneable
    {
        /// <summary>
        /// Links a VLAN ID to an interface index and port type; all three fields decide equality.
        /// </summary>
        [DataMember(Name = "VID")]
        public int VlanId { get; set; }

        [DataMember(Name = "IFID")]
        public int InterfaceIndex { get; set; }

        [DataMember(Name = "PT")]
        public VlanPortType PortType { get; set; }

        #region Implementation of ICloneable

        public object Clone()
        {
            return new PortMapItem { VlanId = VlanId, InterfaceIndex = InterfaceIndex, PortType = PortType };
        }

        #endregion


        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != typeof(PortMapItem)) return false;

            var v = obj as PortMapItem;

            // All three fields must match; a mapping with VlanId 5 is not equal to one with VlanId
            // 6 even on the same interface.
            return v.VlanId == VlanId && v.InterfaceIndex == InterfaceIndex && v.PortType == PortType;
        }
        public override int GetHashCode()
        {
            // A plain sum, so VlanId 5 with InterfaceIndex 3 and VlanId 3 with InterfaceIndex 5
            // hash alike while staying unequal.
            return this.VlanId.GetHashCode() + this.InterfaceIndex.GetHashCode() + this.PortType.GetHashCode();
        }
    }
}
