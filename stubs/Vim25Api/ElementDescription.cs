// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the description of an element

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class ElementDescription
    {
        public string label;
        public string summary;
        public string key;
    }
}
