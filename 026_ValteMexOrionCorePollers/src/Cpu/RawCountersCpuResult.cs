/*
 * Holds seven raw CPU counters as doubles (idle, interrupt, user, system, kernel, wait and nice),
 * all serializable and all starting at 0.0. ToString appends them to the base result's text.
 * Unlike the ulong counter results, these values are floating point, so fractional or very large
 * readings are kept without integer overflow but with double precision. Nothing in this class
 * computes a percentage from them.
 */
using System;


namespace ValteMex.Orion.Core.Pollers.Cpu
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "RawCountersCpuResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class RawCountersCpuResult: CpuPollerResultBase
    {
        [System.Runtime.Serialization.DataMember]
        public double CpuRawIdle { get; set; }
        [System.Runtime.Serialization.DataMember]
        public double CpuRawInterupt { get; set; }
        [System.Runtime.Serialization.DataMember]
        public double CpuRawUser { get; set; }
        [System.Runtime.Serialization.DataMember]
        public double CpuRawSystem { get; set; }
        [System.Runtime.Serialization.DataMember]
        public double CpuRawKernel { get; set; }
        [System.Runtime.Serialization.DataMember]
        public double CpuRawWait { get; set; }
        [System.Runtime.Serialization.DataMember]
        public double CpuRawNice { get; set; }

        /// <summary>
        /// The explicit zeros match the double default. A deserialized instance skips this
        /// constructor and takes its values from the stream.
        /// </summary>
        public RawCountersCpuResult()
        {
            CpuRawIdle = 0.0;
            CpuRawInterupt = 0.0;
            CpuRawUser = 0.0;
            CpuRawSystem = 0.0;
            CpuRawKernel = 0.0;
            CpuRawWait = 0.0;
            CpuRawNice = 0.0;
        }

        public override string ToString()
        {
            string baseStr = base.ToString();
            // The labels repeat the property names exactly, including the "CpuRawInterupt"
            // spelling, so any log parsing must match that text.
            return String.Format("{0},CpuRawIdle:{1},CpuRawInterupt:{2},CpuRawUser:{3},CpuRawSystem:{4},CpuRawKernel:{5},CpuRawWait:{6},CpuRawNice:{7}", baseStr, CpuRawIdle, CpuRawInterupt, CpuRawUser, CpuRawSystem, CpuRawKernel, CpuRawWait, CpuRawNice);
        }
    }
}
