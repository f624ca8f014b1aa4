// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the product description of the server

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class AboutInfo
    {
        public string name;
        public string fullName;
        public string vendor;
        public string version;
        public string build;
        public string osType;
        public string productLineId;
        public string apiType;
        public string apiVersion;
        public string instanceUuid;
    }
}
