/*
 * Data contract describing one NAS entry: its name and NasIdentifier, the remote host and path it
 * points to, and the DataStoreIdentifier of its datastore. It holds values only.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.SerializableRawStructures;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "Nas", Namespace = VICommonContracts.NAMESPACE)]
    public class Nas
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string NasIdentifier { get; set; }

        [DataMember]
        public string RemoteHost { get; set; }

        [DataMember]
        public string RemotePath { get; set; }

        [DataMember]
        public string DataStoreIdentifier { get; set; }
    }
}
