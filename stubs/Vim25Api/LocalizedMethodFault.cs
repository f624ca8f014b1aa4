// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the error of a failed task

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class LocalizedMethodFault
    {
        public MethodFault fault;
        public string localizedMessage;
    }
}
