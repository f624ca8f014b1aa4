// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a datastore name and its URL

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class VirtualMachineConfigInfoDatastoreUrlPair
    {
        public string name;
        public string url;
    }
}
