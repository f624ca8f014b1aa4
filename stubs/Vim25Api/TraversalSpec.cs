// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a traversal from an object to the objects a property refers to

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class TraversalSpec : SelectionSpec
    {
        public string type;
        public string path;
        public bool skip;
        public bool skipSpecified;
        public SelectionSpec[] selectSet;
    }
}
