/*
 * Carries a virtual host node over a data contract: its node ID, the IDs of its credential and
 * service URI, host status, product name and version, parent vCenter address and IP addresses.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Common.Models
{
    [DataContract]
    public class VMHostNode
    {
        [DataMember]
        public int NodeID { get; set; }

        [DataMember]
        public long VMwareCredentialID { get; set; }

        [DataMember]
        public VMwareHostStatus VMwareHostStatus { get; set; }

        [DataMember]
        public string VMwareProductName { get; set; }

        [DataMember]
        public string VMwareProductVersion { get; set; }

        [DataMember]
        public long VMwareServiceURIID { get; set; }

        [DataMember]
        public string ParentVCenterIp { get; set; }

        [DataMember]
        public List<string> IPAddresses { get; set; }
    }
}
