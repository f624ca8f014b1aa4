/*
 * A serializable discovery record for a virtualization host, exchanged under the virtualization
 * service namespace. ConvertToHostNodeForDiscovery maps it onto a VMHostNode for a given node ID.
 */
using ValteMex.Orion.Core.Common.Models;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common
{
    [DataContract(Name = "VimDiscoveryPluginNode", Namespace = Strings.VirtualizationServiceNamespace)]
    [Serializable]
    public class VimDiscoveryPluginNode
    {
        /// <summary>
        /// DataContractSerializer does not run constructors, so this empty list exists only for
        /// objects created in code; a deserialized instance gets whatever the message carries,
        /// possibly null.
        /// </summary>
        public VimDiscoveryPluginNode()
        {
            IpAddresses = new List<string>();
        }

        [DataMember]
        public int? Id { get; set; }

        [DataMember]
        public int ProfileId { get; set; }

        [DataMember]
        public int NodeId { get; set; }

        [DataMember]
        public bool? IsVMWareEsx { get; set; }

        [DataMember]
        public long? CredentialId { get; set; }
        
        [DataMember]
        public long ServiceUriId { get; set; }

        [DataMember]
        public string ParentVCenterIp { get; set; }

        [DataMember]
        public string ProductName { get; set; }

        [DataMember]
        public string ProductVersion { get; set; }

        [DataMember]
        public List<string> IpAddresses { get; set; }

        /// <summary>
        /// NodeID comes from the argument, not from NodeId. A null or non-positive CredentialId
        /// gives status NeedCreds: null maps to credential 0 and NeedCreds, while 7 maps to 7 and
        /// Up. Id, ProfileId, IsVMWareEsx and Platform are not carried over.
        /// </summary>
        public VMHostNode ConvertToHostNodeForDiscovery(int orionNodeId)
        {
            return new VMHostNode
            {
                NodeID = orionNodeId,
                VMwareCredentialID = CredentialId ?? 0,
                VMwareHostStatus = (CredentialId ?? 0) <= 0 ? VMwareHostStatus.NeedCreds : VMwareHostStatus.Up,
                VMwareProductName = ProductName,
                VMwareProductVersion = ProductVersion,
                VMwareServiceURIID = ServiceUriId,
                ParentVCenterIp = ParentVCenterIp,
                IPAddresses = IpAddresses
            };
        }

        [DataMember]
        public int Platform { get; set; }
    }
}
