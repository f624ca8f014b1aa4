/*
 * Discovered object describing a poller on a net object, serialized under the short contract name
 * DP with abbreviated member names. It is never a root object, never listed as a resource and
 * never a child of any parent. Its display name is built from a resource format string.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Name = "DP", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [DebuggerDisplay("DiscoveredPoller: {DisplayName}")]
    public class DiscoveredPoller : DiscoveredObjectBase
    {
        /// <summary>
        /// Code values for NetObjectType; nothing in this class checks NetObjectType against them.
        /// </summary>
        public const string DiscoveredNodeNetObjectType = "N";
        public const string DiscoveredVolumeNetObjectType = "V";

        #region Properties

        /// <summary>
        /// Omitted when null, and the default constructor leaves it null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int? ID { get; set; }

        [DataMember(Name = "NID")]
        public int NetObjectID { get; set; }

        [DataMember(Name = "OT")]
        public string NetObjectType { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "PID")]
        public int? ProfileID { get; set; }

        [DataMember(Name = "PT")]
        public string PollerType { get; set; }

        #endregion

        #region Ctor

        public DiscoveredPoller()
            : base()
        {
            this.ID = null;
            // ProfileID starts at 0, not null, so it is still written even though the member omits
            // null values.
            this.ProfileID = 0;
            this.NetObjectID = 0;
            this.NetObjectType = String.Empty;
            this.PollerType = String.Empty;
        }

        // copy constructor
        public DiscoveredPoller(DiscoveredPoller poller)
            : base(poller)
        {
            // Base state is copied by base(poller) first. These lines copy the poller's own
            // fields; the strings become shared references, and strings cannot be changed.
            this.ID = poller.ID;
            this.ProfileID = poller.ProfileID;
            this.NetObjectID = poller.NetObjectID;
            this.NetObjectType = poller.NetObjectType;
            this.PollerType = poller.PollerType;
        }

        #endregion

        #region implementation of IDiscoveredObject

        public override bool IsRootObject
        {
            get { return false; }
        }

        public override bool IsListedAsResource
        {
            get { return false; }
        }

        public override bool IsChildOf(IDiscoveredObject parent)
        {
            // Always false whatever the parent, so this check never places a poller under another
            // object.
            return false;
        }

        public override string DisplayName
        {
            // PollerType, NetObjectType and NetObjectID fill format slots 0, 1 and 2 of the
            // resource string.
            get { return String.Format(Resources.LIBCODE_TM0_21, PollerType, NetObjectType, NetObjectID); }
        }

        #endregion
    }
}
