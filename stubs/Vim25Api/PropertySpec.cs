// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the properties to collect for one object type

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class PropertySpec
    {
        public string type;
        public bool all;
        public bool allSpecified;
        public string[] pathSet;
    }
}
