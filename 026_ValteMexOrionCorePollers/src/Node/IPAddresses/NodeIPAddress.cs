/*
 * Carries one node address with its interface index and subnet mask as a data contract using short
 * member names. The nested comparer lets a collection be deduplicated by address and mask,
 * ignoring the interface index.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Pollers.Node.IPAddresses
{
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "NodeIPAddress")]    
    [Serializable]
    public class NodeIPAddress
    {
        [DataMember(Name = "IP")]
        public string IPAddress { get; set; }
        
        [DataMember(Name = "IfIDX")]
        public int InterfaceIndex { get; set; }

        [DataMember(Name = "SubnetMask")]
        public string SubnetMask { get; set; }

        internal class Comparer : IEqualityComparer<NodeIPAddress>
        {
            public bool Equals(NodeIPAddress x, NodeIPAddress y)
            {
                if (x == y)
                    return true;

                if (x == null || y == null)
                    return false;

                // The interface index is ignored, so two entries on different interfaces with the
                // same address and mask count as equal.
                return x.IPAddress == y.IPAddress && x.SubnetMask == y.SubnetMask;
            }

            public int GetHashCode(NodeIPAddress product)
            {
                if (product == null)
                {
                    return 0;
                }
                // Hashing on the address alone stays consistent with Equals, because entries that
                // are equal always share an address.
                return product.IPAddress != null? product.IPAddress.GetHashCode() : 0;
            }
        }

    }
}
