using System.Runtime.Serialization;

namespace ValteMex.NTM.Data.Models.Discovery
{
    /// <summary>
    /// One node found by a discovery, as kept in the discovery's history.
    /// </summary>
    [DataContract(Name = "DiscoveredNodeEntry", Namespace = "http://www.contracts.example/NTM/DataContract/2012/03")]
    public class DiscoveredNodeEntry
    {
        [DataMember(Name = "IPAddress")]
        public string IPAddress { get; set; }

        [DataMember(Name = "HostName")]
        public string HostName { get; set; }
    }
}
