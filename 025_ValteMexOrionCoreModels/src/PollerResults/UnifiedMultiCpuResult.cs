/*
 * Holds CPU loads as an integer-to-integer dictionary that callers fill through the property but
 * cannot replace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.PollerResults
{
    [Serializable]
    [DataContract(Name = "UnifiedMultiCpuResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class UnifiedMultiCpuResult
    {
        [DataMember]
        public Dictionary<int, int> MultiCpuLoad { get; private set; }

        public UnifiedMultiCpuResult()
        {
            MultiCpuLoad = new Dictionary<int, int>();
        }

        public UnifiedMultiCpuResult(Dictionary<int, int> multiCpu)
        {
            // Copies the argument, so later changes to the caller's dictionary do not reach this
            // result; a null argument makes the Dictionary constructor throw
            // ArgumentNullException.
            MultiCpuLoad = new Dictionary<int, int>(multiCpu);
        }
    }
}
