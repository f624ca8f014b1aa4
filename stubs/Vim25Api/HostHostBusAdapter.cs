// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a host bus adapter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    [XmlInclude(typeof(HostFibreChannelHba))]
    [XmlInclude(typeof(HostParallelScsiHba))]
    [XmlInclude(typeof(HostInternetScsiHba))]
    public class HostHostBusAdapter
    {
        public string key;
        public string device;
        public string model;
        public string status;
    }
}
