namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    using System;
    using System.Runtime.Serialization;
    using ValteMex.Orion.Core.Models.Enums;
    using ValteMex.Orion.Core.Models.Interfaces;

    /// <summary>
    /// Class represents import status of discovered net object
    /// Providing identification and status 
    /// </summary>
    [Serializable]
    [DataContract(Name = "DNOS", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveredNetObjectStatus : DiscoveredObjectBase
    {
        /// <summary>
        /// Gets or sets the profile to which the net object relates
        /// </summary>
        [DataMember(Name = "PID")]
        public int ProfileID { get; set; }

        /// <summary>
        /// Gets or sets ID of net object
        /// </summary>
        [DataMember(Name = "NID")]
        public int NetObjectID { get; set; }

        /// <summary>
        /// Gets or sets net object type
        /// </summary>
        [DataMember(Name = "OT")]
        public string NetObjectType { get; set; }

        /// <summary>
        /// Gets or sets import status of NetObject
        /// </summary>
        [DataMember(Name = "IS")]
        public NetObjectStatus ImportStatus { get; set; }

        /// <summary>
        /// Gets or sets ID of managed net object
        /// </summary>
        [DataMember(Name = "MNID", EmitDefaultValue = false)]
        public int? ManagedNetObjectID { get; set; }

        /// <summary>
        /// Initializes a new instance of the DiscoveredNetObjectStatus class
        /// </summary>
        public DiscoveredNetObjectStatus()
        {
            this.ProfileID = 0;
            this.NetObjectID = 0;
            this.NetObjectType = string.Empty;
            this.ImportStatus = NetObjectStatus.Nothing;
            // Starts at zero instead of null, so EmitDefaultValue does not drop it, and ToString
            // shows 0 rather than "unknown".
            this.ManagedNetObjectID = 0;
        }

        /// <summary>
        /// Initializes a new instance of the DiscoveredNetObjectStatus class
        /// </summary>
        /// <param name="status">Discovered net object</param>
        public DiscoveredNetObjectStatus(DiscoveredNetObjectStatus status)
            : base(status)
        {
            this.ProfileID = status.ProfileID;
            this.NetObjectID = status.NetObjectID;
            this.NetObjectType = status.NetObjectType;
            this.ImportStatus = status.ImportStatus;
            // Copies every field this class declares on top of the base copy, including a null
            // managed ID.
            this.ManagedNetObjectID = status.ManagedNetObjectID;
        }

        /// <summary>
        /// Gets a value indicating whether this is a root object; always false
        /// </summary>
        public override bool IsRootObject
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether plugin result should be listed as scheduled resource
        /// </summary>
        public override bool IsListedAsResource
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether this object is a child of the given parent; always false
        /// </summary>
        public override bool IsChildOf(IDiscoveredObject parent)
        {
            // Status records stand alone and never attach to a parent.
            return false;
        }

        /// <summary>
        /// Gets display name of net object
        /// </summary>
        public override string DisplayName 
        { 
            get
            {
                // Enum.GetName returns null for a value that has no name, so the status part of
                // the text is then empty.
                return string.Format("{0}:{1} - {2}", this.NetObjectType, this.NetObjectID, Enum.GetName(typeof(NetObjectStatus), ImportStatus));
            }
        }

        /// <summary>
        /// Returns a string representation of the object
        /// </summary>
        /// <returns>A string representation of the object</returns>
        public override string ToString()
        {
            // A null ManagedNetObjectID is shown as "unknown"; zero is printed as a number.
            return
                string.Format("ProfileID: {0}, NetObjectID: {1}, NetObjectType: {2}, ImportStatus: {3}, ManagedNetObjectID: {4}",
                              this.ProfileID,
                              this.NetObjectID, 
                              this.NetObjectType, 
                              this.ImportStatus,
                              this.ManagedNetObjectID.HasValue ? this.ManagedNetObjectID.Value.ToString() : "unknown");
        }
    }
}
