// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): one property value returned by the property collector

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class DynamicProperty
    {
        public string name;
        public object val;
    }
}
