// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the IP configuration of a guest adapter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class NetIpConfigInfo
    {
        public NetIpConfigInfoIpAddress[] ipAddress;
    }
}
