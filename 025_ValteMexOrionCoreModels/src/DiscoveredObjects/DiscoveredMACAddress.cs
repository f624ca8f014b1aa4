namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    using System;
    using System.Runtime.Serialization;

    using ValteMex.Orion.Core.Models.Interfaces;

    /// <summary>
    /// Represents information about discovered mac address
    /// </summary>
    [Serializable]
    [DataContract(Name = "DM", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveredMACAddress : DiscoveredObjectBase
    {
        /// <summary>
        /// Gets or sets the node Id to which the MAC address belongs
        /// </summary>
        [DataMember(Name = "NID")]
        public int DiscoveredNodeID { get; set; }

        /// <summary>
        /// Gets or sets the discovered MAC address
        /// </summary>
        [DataMember(Name = "MA")]
        public string MACAddress { get; set; }
        
        // overriden
        public override bool IsRootObject
        {
            // Never a root object; a MAC address only appears under a node.
            get { return false; }
        }

        // overriden
        public override bool IsListedAsResource
        {
            get { return false; }
        }

        /// <summary>
        /// Initializes a new instance of the DiscoveredMACAddress class
        /// </summary>
        public DiscoveredMACAddress()
        {
            this.DiscoveredNodeID = 0;
            this.MACAddress = string.Empty;
            // New addresses start selected.
            this.IsSelected = true;
        }

        /// <summary>
        /// Initializes a new instance of the DiscoveredMACAddress class
        /// </summary>
        public DiscoveredMACAddress(DiscoveredMACAddress macAddress)
            : base(macAddress)
        {
            // Copies every field this class declares on top of the base copy; the selection flag
            // is set here again.
            this.DiscoveredNodeID = macAddress.DiscoveredNodeID;
            this.MACAddress = macAddress.MACAddress;
            this.IsSelected = macAddress.IsSelected;
        }

        public override bool IsChildOf(IDiscoveredObject parent)
        {
            // Only a DiscoveredNode can be a parent; any other type, or null, gives false.
            var parentNode = parent as DiscoveredNode;
            if (parentNode == null)
            {
                return false;
            }

            // Matches on the node ID alone, so it relies on DiscoveredNodeID having been set to
            // that node's NodeID.
            return parentNode.NodeID == this.DiscoveredNodeID;
        }

        /// <summary>
        /// Overriden property from the IDiscoveredObject
        /// </summary>
        public override string DisplayName 
        { 
            get 
            {
                return MACAddress;
            } 
        }
    }
}
