// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the fault of an invalid argument

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class InvalidArgument : RuntimeFault
    {
        public string invalidProperty;
    }
}
