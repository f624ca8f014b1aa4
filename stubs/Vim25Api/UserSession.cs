// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a logged-in session

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class UserSession
    {
        public string key;
        public string userName;
        public string fullName;
        public System.DateTime loginTime;
    }
}
