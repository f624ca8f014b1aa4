/*
 * Data contract holding device details: SysObjectID, vendor and vendor icon, machine type,
 * IOSVersion, IOSImage, contact, location, SysName and description. It is also marked
 * Serializable. With no Name or Order given, each member is written under its property name in
 * alphabetical order.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Collector
{
    [Serializable]
    [DataContract(Name = "UnifiedNodeDetailsResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class UnifiedNodeDetailsResult
    {
        [DataMember]
        public string SysObjectID { get; set; }
        [DataMember]
        public string Vendor { get; set; }
        [DataMember]
        public string VendorIcon { get; set; }
        [DataMember]
        public string MachineType { get; set; }
        [DataMember]
        public string IOSVersion { get; set; }
        [DataMember]
        public string IOSImage { get; set; }
        [DataMember]
        public string Contact { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string SysName { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
