// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the IPv6 configuration of a host adapter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class HostIpConfigIpV6AddressConfiguration
    {
        public HostIpConfigIpV6Address[] ipV6Address;
    }
}
