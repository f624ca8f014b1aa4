// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the starting object of a property filter

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class ObjectSpec
    {
        public ManagedObjectReference obj;
        public bool skip;
        public bool skipSpecified;
        public SelectionSpec[] selectSet;
    }
}
