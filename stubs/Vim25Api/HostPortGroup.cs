// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a host port group

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class HostPortGroup
    {
        public string key;
        public HostPortGroupPort[] port;
    }
}
