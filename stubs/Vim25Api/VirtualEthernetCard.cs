// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a virtual network adapter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class VirtualEthernetCard : VirtualDevice
    {
        public string macAddress;
    }
}
