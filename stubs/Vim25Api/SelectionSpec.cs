// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a named selection in a property filter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    [XmlInclude(typeof(TraversalSpec))]
    public class SelectionSpec
    {
        public string name;
    }
}
