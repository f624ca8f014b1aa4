// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): an iSCSI host bus adapter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class HostInternetScsiHba : HostHostBusAdapter
    {
    }
}
