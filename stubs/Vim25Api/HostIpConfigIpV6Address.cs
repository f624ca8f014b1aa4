// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): one IPv6 address of a host adapter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class HostIpConfigIpV6Address
    {
        public string ipAddress;
        public int prefixLength;
    }
}
