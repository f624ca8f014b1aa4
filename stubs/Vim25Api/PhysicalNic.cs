// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a host physical network adapter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class PhysicalNic
    {
        public string key;
        public string device;
        public string mac;
        public PhysicalNicLinkSpeedDuplex linkSpeed;
    }
}
