// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): one address of a guest adapter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class NetIpConfigInfoIpAddress
    {
        public string ipAddress;
        public int prefixLength;
        public string state;
    }
}
