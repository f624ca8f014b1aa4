// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a property collector filter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class PropertyFilterSpec
    {
        public PropertySpec[] propSet;
        public ObjectSpec[] objectSet;
    }
}
