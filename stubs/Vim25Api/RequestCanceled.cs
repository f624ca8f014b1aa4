// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the fault of a canceled task

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class RequestCanceled : RuntimeFault
    {
    }
}
