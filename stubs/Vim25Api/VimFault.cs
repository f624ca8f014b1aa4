// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a server fault

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class VimFault : MethodFault
    {
    }
}
