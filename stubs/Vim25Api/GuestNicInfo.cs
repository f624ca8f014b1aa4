// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a guest network adapter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class GuestNicInfo
    {
        public string network;
        public string[] ipAddress;
        public string macAddress;
        public bool connected;
        public int deviceConfigId;
        public NetIpConfigInfo ipConfig;
    }
}
