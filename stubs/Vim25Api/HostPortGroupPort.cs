// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a port of a host port group

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class HostPortGroupPort
    {
        public string key;
        public string[] mac;
        public string type;
    }
}
