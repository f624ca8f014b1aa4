/*
 * Holds one network device found by discovery: its SNMP details, its profile and node ids, and its
 * address, serialized under short data-contract member names. In the discovered-object tree a node
 * is always a root and never reports a parent. It is also listed as a resource, so the tree
 * builder puts it in RootObjects. A copy constructor duplicates its fields and, through the base,
 * its selection flag, parent link and child list.
 */
using System;
using System.Net;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.Interfaces;
using System.Xml.Serialization;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Name = "DN", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveredNode: DiscoveredObjectBase
    {
        [DataMember(Name = "ID")] public int NodeID { get; set; }
        [DataMember(Name = "PID")] public int ProfileID { get; set; }
        /// <summary>
        /// EmitDefaultValue = false leaves these members out of the serialized form while they hold
        /// their default (null, 0 or false). On reading, a missing member keeps the CLR default,
        /// because the data-contract serializer does not run the constructors below.
        /// </summary>
        [DataMember(Name = "ONID", EmitDefaultValue = false)] public int? OrionNodeId { get; set; }
        [DataMember(Name = "INID", EmitDefaultValue = false)] public int? IgnoredNodeId { get; set; }

        /// <summary>
        /// IP is excluded from XmlSerializer output and is not itself a data member; it travels as
        /// text through ip.
        /// </summary>
        [XmlIgnore] public IPAddress IP { get; set; }
        /// <summary>
        /// Serialized text form of IP. Reading it calls IPAddress.Parse, which throws
        /// FormatException on text that is not an IPv4 or IPv6 address.
        /// </summary>
        [DataMember(Name = "IP")]
        private string ip { get { return IP.ToString(); } set { IP = IPAddress.Parse(value); } }

        [DataMember(Name = "SV")] public SNMPVersion SnmpVersion { get; set; }
        [DataMember(Name = "ST")] public DiscoveredNodeSubType SubType { get; set; }
        [DataMember(Name = "CID", EmitDefaultValue = false)] public int? CredentialId { get; set; }
        [DataMember(Name = "HN", EmitDefaultValue = false)] public string HostName { get; set; }
        [DataMember(Name = "DNS", EmitDefaultValue = false)] public string DNS { get; set; }
        [DataMember(Name = "DIP", EmitDefaultValue = false)] public bool DynamicIP { get; set; }
        [DataMember(Name = "OID", EmitDefaultValue = false)] public string SysObjectId { get; set; }
        [DataMember(Name = "V", EmitDefaultValue = false)] public string Vendor { get; set; }
        [DataMember(Name = "VI", EmitDefaultValue = false)] public string VendorIcon { get; set; }
        [DataMember(Name = "M", EmitDefaultValue = false)] public string MachineType { get; set; }
        [DataMember(Name = "SD", EmitDefaultValue = false)] public string SysDescription { get; set; }
        [DataMember(Name = "SN", EmitDefaultValue = false)] public string SysName { get; set; }
        [DataMember(Name = "L", EmitDefaultValue = false)] public string Location { get; set; }
        [DataMember(Name = "C", EmitDefaultValue = false)] public string Contact { get; set; }
        [DataMember(Name = "SS", EmitDefaultValue = false)] public int SysServices { get; set; }
        [DataMember(Name = "AA", EmitDefaultValue = false)] public string AgentAddress { get; set; }
        /// <summary>
        /// True when AgentAddress holds any non-empty text; text made only of whitespace still
        /// counts as set.
        /// </summary>
        public bool IsAgent { get { return !string.IsNullOrEmpty(AgentAddress); } }

        /// <summary>
        /// Defaults are no Orion node id, IP set to IPAddress.None, and SNMP version and sub type
        /// set to None. IsSelected comes from the base as true.
        /// </summary>
        public DiscoveredNode() 
        {
            OrionNodeId = null;
            ProfileID = 0;
            NodeID = 0;
            IP = IPAddress.None;
            SnmpVersion = SNMPVersion.None;
            SubType = DiscoveredNodeSubType.None;
            CredentialId = null;
            HostName = null;
            DNS = null;
            DynamicIP = false;
            SysObjectId = null;
            Vendor = null;
            VendorIcon = null;
            MachineType = null;
            SysDescription = null;
            Location = null;
            Contact = null;
            SysServices = 0;
        }

        /// <summary>
        /// Copies field by field, so reference fields such as IP are shared with the source. The
        /// base gives this copy its own child list holding the same child objects.
        /// </summary>
        public DiscoveredNode(DiscoveredNode node) :
            base(node)
        {   
            ProfileID = node.ProfileID;
            OrionNodeId = node.OrionNodeId;
            NodeID = node.NodeID;
            IP = node.IP;
            HostName = node.HostName;
            DNS = node.DNS;
            DynamicIP = node.DynamicIP;
            SysObjectId = node.SysObjectId;
            Vendor = node.Vendor;
            VendorIcon = node.VendorIcon;
            MachineType = node.MachineType;
            SysDescription = node.SysDescription;
            IsSelected = node.IsSelected;
            CredentialId = node.CredentialId;
            SnmpVersion = node.SnmpVersion;
            SysName = node.SysName;
            SubType = node.SubType;
            Location = node.Location;
            Contact = node.Contact;
            SysServices = node.SysServices;
            AgentAddress = node.AgentAddress;
        }

        /// <summary>
        /// A node never sits under another object, so the tree builder never attaches it as a
        /// child.
        /// </summary>
        public override bool IsChildOf(IDiscoveredObject parent)
        {
            return false;
        }

        public override bool IsRootObject
        {
            get { return true; }
        }

        public override bool IsListedAsResource
        {
            get { return true; }
        }

        public override string DisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty((SysName ?? string.Empty).Trim()))
                    return SysName;

                if (!string.IsNullOrEmpty((HostName ?? string.Empty).Trim()))
                    return HostName;

                return IP.ToString();
            }
        }

        public override string ToString()
        {
            // IP ?? IPAddress.None keeps the text readable when IP has been set to null.
            return $"DiscoveredNode ProfileID: {ProfileID}, Discovered NodeID: {NodeID}, IP: {IP ?? IPAddress.None}, DNS: {DNS}, SysName: {SysName}";
        }
    }
}
