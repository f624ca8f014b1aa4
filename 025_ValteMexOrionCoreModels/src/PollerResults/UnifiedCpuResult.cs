/*
 * Holds CPU load readings as a list of integers; the constructor creates the empty list, and the
 * private setter means callers add to it rather than replace it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.PollerResults
{
    [Serializable]
    [DataContract(Name = "UnifiedCpuResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class UnifiedCpuResult
    {
        [DataMember]
        public List<int> CpuLoad { get; private set; }

        public UnifiedCpuResult()
        {
            CpuLoad = new List<int>();
        }
    }
}
