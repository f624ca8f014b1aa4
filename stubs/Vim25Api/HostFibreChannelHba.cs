// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a Fibre Channel host bus adapter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class HostFibreChannelHba : HostHostBusAdapter
    {
    }
}
