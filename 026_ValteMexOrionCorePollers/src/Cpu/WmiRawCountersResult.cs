/*
 * Defines the raw-counter CPU result: a serializable list of per-core entries, each holding two
 * unsigned 64-bit WMI counter values. The list starts empty. ToString writes one line per core,
 * numbered by list position, after the base result's text.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Pollers.Cpu
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContract(Name = "MultiCpuWinRawCountersResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class MultiCpuWinRawCountersResult : CpuPollerResultBase
    {
        [System.Runtime.Serialization.DataMember]
        public List<WinRawCountersResult> CpuLoad { get; set; }

        public MultiCpuWinRawCountersResult() : base()
        {
            CpuLoad = new List<WinRawCountersResult>();
        }

        public override string ToString()
        {
            string coreStringInfo = base.ToString();
            // The value 13 per core is only a starting capacity; the builder grows as needed.
            System.Text.StringBuilder coresStats = new System.Text.StringBuilder(13 * CpuLoad.Count);
            int loadIndex = 0;
            foreach (WinRawCountersResult coreResult in CpuLoad)
            {
                // Position becomes the index, and the entry's own ToString fills the second slot,
                // so core 0 with values 5 and 9 gives
                // "cpuload.0:PercentProcessorTime:5,TimestampTicksFrequency:9%".
                coresStats.AppendFormat("cpuload.{0}:{1}%\r\n", loadIndex, coreResult);
                loadIndex++;
            }

            return string.Format("{0}\r\n{1}", coreStringInfo, coresStats.ToString());
        }
    }

    [System.Serializable]
    [System.Runtime.Serialization.DataContract(Name = "WinRawCountersResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class WinRawCountersResult
    {
        [System.Runtime.Serialization.DataMember]
        public ulong PercentProcessorTime { get; set; }
        [System.Runtime.Serialization.DataMember]
        public ulong TimestampTicksFrequency { get; set; }

        public override string ToString()
        {
            return string.Format("PercentProcessorTime:{0},TimestampTicksFrequency:{1}", PercentProcessorTime, TimestampTicksFrequency);
        }
    }
}
