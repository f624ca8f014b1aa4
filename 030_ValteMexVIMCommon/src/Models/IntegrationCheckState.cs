/*
 * Data contract carrying a single Timestamp for an integration check, with no other state or
 * behavior.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.SerializableRawStructures;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "IntegrationCheckState", Namespace = VICommonContracts.NAMESPACE)]
    public class IntegrationCheckState
    {
        [DataMember]
        public DateTime Timestamp { get; set; }
    }
}
