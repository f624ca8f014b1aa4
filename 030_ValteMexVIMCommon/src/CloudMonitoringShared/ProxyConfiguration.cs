using System;
using System.Net;
using System.Runtime.Serialization;

namespace ValteMex.CloudMonitoring.Shared.Configuration.Net
{
    /// <summary>
    /// HTTP proxy the cloud clients go through; without a user name the proxy is used without credentials.
    /// </summary>
    [DataContract(Name = "ProxyConfiguration", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class ProxyConfiguration
    {
        [DataMember]
        public string Host { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public bool BypassOnLocal { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        public ICredentials ObtainCredentials()
        {
            if (string.IsNullOrEmpty(UserName))
            {
                return null;
            }
            return new NetworkCredential(UserName, Password);
        }
    }
}
