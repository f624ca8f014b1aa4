/*
 * Discovered object for one volume on a discovered node, serialized under contract name DV with
 * short member names. It links to its node only through DiscoveredNodeID, which IsChildOf compares
 * with a candidate parent's NodeID. It supplies an icon path derived from its volume type, and it
 * is listed as a resource but is not a root object.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Common.Snmp;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Name = "DV", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveredVolume : DiscoveredObjectBase, IDiscoveredObjectWithIcon
    {
        #region Properties

        [DataMember(Name = "NID")]
        public int DiscoveredNodeID { get; set; }

        [DataMember(Name = "I")]
        public int VolumeIndex { get; set; }

        [DataMember(Name = "T")]
        public VolumeType VolumeType { get; set; }

        [DataMember(Name = "D")]
        public string VolumeDescription { get; set; }

        [DataMember(Name = "DI")]
        public string DeviceId { get; set; }

        #endregion

        #region Ctor

        public DiscoveredVolume()
            : base()
        {
            this.DiscoveredNodeID = 0;
            this.VolumeIndex = 0;
            this.VolumeType = VolumeType.Unknown;
            this.VolumeDescription = String.Empty;
            // New volumes start selected.
            this.IsSelected = true;
            // DeviceId starts null while VolumeDescription starts empty, so DisplayName is an
            // empty string until a description is set.
            this.DeviceId = null;
        }

        // copy constructor
        public DiscoveredVolume(DiscoveredVolume volume)
            : base(volume)
        {
            this.DiscoveredNodeID = volume.DiscoveredNodeID;
            this.VolumeIndex = volume.VolumeIndex;
            this.VolumeType = volume.VolumeType;
            this.VolumeDescription = volume.VolumeDescription;
            this.IsSelected = volume.IsSelected;
            this.DeviceId = volume.DeviceId;
        }

        #endregion

        #region implementation of IDiscoveredObject

        public override bool IsChildOf(IDiscoveredObject parent)
        {
            // A parent of any other type, or null, fails the as-cast and yields false.
            var parentNode = parent as DiscoveredNode;
            if (parentNode == null) return false;

            // Example: a node with NodeID 7 is the parent of every volume whose DiscoveredNodeID
            // is 7 and of no other volume.
            return (parentNode.NodeID == this.DiscoveredNodeID);
        }

        public override bool IsRootObject
        {
            get { return false; }
        }

        public override bool IsListedAsResource
        {
            get { return true; }
        }

        public override string DisplayName
        {
            get { return this.VolumeDescription; }
        }

        #endregion

        #region implementation of IDiscoveredObjectWithIcon

        public string Icon
        {
            // The enum member name becomes the file name, so VolumeType.Unknown maps to
            // /NetPerfmon/images/Volumes/Unknown.gif.
            get { return String.Format("/NetPerfmon/images/Volumes/{0}.gif", this.VolumeType.ToString()); }
        }

        #endregion
    }
}
