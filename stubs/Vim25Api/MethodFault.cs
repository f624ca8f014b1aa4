// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the base of server faults

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    [XmlInclude(typeof(RuntimeFault))]
    [XmlInclude(typeof(RequestCanceled))]
    [XmlInclude(typeof(VimFault))]
    [XmlInclude(typeof(InvalidState))]
    [XmlInclude(typeof(InvalidPowerState))]
    [XmlInclude(typeof(InvalidArgument))]
    [XmlInclude(typeof(FileNotFound))]
    public class MethodFault
    {
    }
}
