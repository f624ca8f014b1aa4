// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the fault of an operation not allowed in the current state

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class InvalidState : VimFault
    {
    }
}
