// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a virtual machine device

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    [XmlInclude(typeof(VirtualEthernetCard))]
    [XmlInclude(typeof(VirtualDisk))]
    public class VirtualDevice
    {
        public int key;
    }
}
