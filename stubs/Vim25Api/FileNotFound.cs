// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the fault of a missing datastore file

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class FileNotFound : VimFault
    {
        public string file;
    }
}
