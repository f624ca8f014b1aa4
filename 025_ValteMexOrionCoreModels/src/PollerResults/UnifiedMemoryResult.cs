/*
 * Carries total and used memory together with an optional utilization figure.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.PollerResults
{
    [Serializable]
    [DataContract(Name = "UnifiedMemoryResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class UnifiedMemoryResult
    {
        [DataMember]
        public double TotalMemory { get; set; }

        [DataMember]
        public double UsedMemory { get; set; }

        [DataMember]
        public double? MemoryUtilization { get; set; }

        public UnifiedMemoryResult()
        {
            // A fresh instance reads -2 for both memory values and null for utilization, rather
            // than zero, until a caller sets them.
            TotalMemory = -2;
            UsedMemory = -2;
            MemoryUtilization = null;
        }
    }
}
