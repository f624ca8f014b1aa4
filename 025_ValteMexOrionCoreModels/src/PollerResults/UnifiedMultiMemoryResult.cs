/*
 * Carries memory totals for one member identified by MemberIndex.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.PollerResults
{
    [Serializable]
    [DataContract(Name = "UnifiedMultiMemoryResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class UnifiedMultiMemoryResult
    {
        [DataMember]
        public Int32 MemberIndex { get; set; }

        [DataMember]
        public double MemberTotalMemory { get; set; }

        [DataMember]
        public double MemberUsedMemory { get; set; }

        public UnifiedMultiMemoryResult()
        {
            // A fresh instance has index 0 and -2 for both memory values, so an unset reading
            // shows as -2, not zero.
            MemberTotalMemory = -2;
            MemberUsedMemory = -2;
            MemberIndex = 0;
        }
    }
}
