// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the specification of a host virtual adapter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class HostVirtualNicSpec
    {
        public HostIpConfig ip;
        public string mac;
    }
}
