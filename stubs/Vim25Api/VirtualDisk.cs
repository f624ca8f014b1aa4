// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a virtual disk

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class VirtualDisk : VirtualDevice
    {
        public long capacityInKB;
    }
}
