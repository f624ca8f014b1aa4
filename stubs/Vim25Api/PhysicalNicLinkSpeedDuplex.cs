// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the link speed of a physical adapter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class PhysicalNicLinkSpeedDuplex
    {
        public int speedMb;
        public bool duplex;
    }
}
