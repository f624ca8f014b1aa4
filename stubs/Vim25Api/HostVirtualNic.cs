// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a host virtual network adapter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class HostVirtualNic
    {
        public string device;
        public string key;
        public string portgroup;
        public string port;
        public HostVirtualNicSpec spec;
    }
}
