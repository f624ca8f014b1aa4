/*
 * Holds an identifier, login and password as a data-contract-serializable object in the
 * virtualization schema namespace.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.DiscoveryPlugin
{
    [Serializable]
    [DataContract(Name = "VimCredentials", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class VimCredentials
    {
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public string Login { get; set; }
        [DataMember]
        public string Password { get; set; }
    }
}
