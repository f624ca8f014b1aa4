/*
 * Data contract describing one LUN: its names, a LunIdentifier, a SCSI LUN number, a type string,
 * and the DataStoreIdentifier of its datastore. It only carries values and has no behavior.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.SerializableRawStructures;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "Lun", Namespace = VICommonContracts.NAMESPACE)]
    public class Lun
    {
        [DataMember]
        public string DataStoreIdentifier { get; set; }

        [DataMember]
        public string CanonicalName { get; set; }

        [DataMember]
        public string LunIdentifier { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int SCSILunID { get; set; }

        [DataMember]
        public string Type { get; set; }
    }
}
