// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a reference to a managed object

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class ManagedObjectReference
    {
        [XmlAttribute]
        public string type;

        [XmlText]
        public string Value;
    }
}
