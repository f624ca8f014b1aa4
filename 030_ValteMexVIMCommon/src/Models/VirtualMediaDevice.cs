/*
 * Data contract for a virtual media device, giving its name and whether it is currently connected.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.SerializableRawStructures;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "VirtualMediaDevice", Namespace = VICommonContracts.NAMESPACE)]
    public class VirtualMediaDevice
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool Connected { get; set; }
    }
}
