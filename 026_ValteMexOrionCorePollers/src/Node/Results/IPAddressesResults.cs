/*
 * Data contract carrying the IP addresses found for a node, serialized under the
 * IPAddressesResults name in the Orion schema namespace.
 */
namespace ValteMex.Orion.Core.Pollers.Node.Results
{
    using System;
    using System.Runtime.Serialization;

    using ValteMex.Orion.Core.Pollers.Node.IPAddresses;
    using ValteMex.Orion.Pollers.Framework;

    [Serializable]
    [DataContract(
    Name = "IPAddressesResults",
    Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class IPAddressesResults : PollerResultBase
    {
        [DataMember]
        public NodeIPAddress[] NodeIPAddresses { get; set; }
    }
}
