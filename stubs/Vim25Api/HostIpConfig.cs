// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the IP configuration of a host adapter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class HostIpConfig
    {
        public bool dhcp;
        public string ipAddress;
        public string subnetMask;
        public HostIpConfigIpV6AddressConfiguration ipV6Config;
    }
}
