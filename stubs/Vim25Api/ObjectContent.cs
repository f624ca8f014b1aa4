// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the properties of one object returned by the property collector

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class ObjectContent
    {
        public ManagedObjectReference obj;
        public DynamicProperty[] propSet;
    }
}
