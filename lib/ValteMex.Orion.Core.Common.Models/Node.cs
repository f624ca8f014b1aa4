using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Credentials;

namespace ValteMex.Orion.Core.Common.Models
{
    /// <summary>
    /// A managed node (a row of the Nodes table) as pollers and inventories see it.
    /// </summary>
    [DataContract(Name = "Node", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class Node
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string IpAddress { get; set; }

        [DataMember]
        public uint SNMPPort { get; set; }

        [DataMember]
        public SNMPVersion SNMPVersion { get; set; }

        [DataMember]
        public string ObjectSubType { get; set; }

        [DataMember]
        public string MachineType { get; set; }

        [DataMember]
        public string Vendor { get; set; }

        [DataMember]
        public string VendorIcon { get; set; }

        [DataMember]
        public string EntityType { get; set; }
    }
}
