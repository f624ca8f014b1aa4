/*
 * Serializable data contract pairing a numeric Id with a URI string; its instances fill
 * WebServiceURIs in VimDiscoveryPluginJobDescription.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.DiscoveryPlugin
{
    [Serializable]
    [DataContract(Name = "VimServiceUri", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class VimServiceUri
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Uri { get; set; }
    }
}
