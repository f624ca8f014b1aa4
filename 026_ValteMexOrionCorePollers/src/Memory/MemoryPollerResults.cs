/*
 * Defines the result types that memory pollers return: an empty base in the poller result
 * hierarchy, a basic total/used pair, a Cisco variant that adds buffer-miss counters, and the
 * class that holds those counters. Each type has both the DataContract and Serializable
 * attributes, so either serializer can carry it. ToString on each type gives a flat,
 * comma-separated name:value line.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Memory
{
    /// <summary>
    /// The KnownType list lets the data contract serializer accept the listed derived results where
    /// only this base type is declared.
    /// </summary>
    [DataContract(Name = "MemoryPollerResultBase", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [KnownType(typeof(BasicMemoryResult))]
    [KnownType(typeof(CiscoMemoryResult))]
    [KnownType(typeof(ComputedMemoryResult))]
    [KnownType(typeof(CiscoMultiMemoryResult))]
    [Serializable]
    public class MemoryPollerResultBase : PollerResultBase
    {
    }

    [Serializable]
    [DataContract(Name = "BasicMemoryResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class BasicMemoryResult : MemoryPollerResultBase
    {
        [DataMember]
        public double TotalMemory { get; set; }
        [DataMember]
        public double UsedMemory { get; set; }

        /// <summary>
        /// A result returned without these values being set reports -2 for both, not 0. The failed
        /// paths of several pollers return results like this.
        /// </summary>
        public BasicMemoryResult()
        {
            TotalMemory = -2;
            UsedMemory = -2;
        }

        public override string ToString()
        {
            return string.Format("TotalMemory:{0},UsedMemory:{1}", TotalMemory, UsedMemory);
        }
    }

    /// <summary>
    /// Enhanced version of <seealso cref="BasicMemoryResult"/> for Cisco devices
    /// </summary>
    [Serializable]
    [DataContract(Name = "CiscoMemoryResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class CiscoMemoryResult : BasicMemoryResult
    {
        [DataMember]
        public CiscoBufferResult Buffers { get; set; }

        /// <summary>
        /// When Buffers is null, the "Buffers:" label is still written with nothing after it, so
        /// the line keeps the same shape.
        /// </summary>
        public override string ToString()
        {
            string baseResult = base.ToString();
            string bufferResult = string.Empty;
            if (Buffers != null)
            {
                bufferResult = Buffers.ToString();
            }
            return string.Format("{0},Buffers:{1}", baseResult, bufferResult);
        }
    }

    /// <summary>
    /// Class has been created for replacing long primitive sequences of code.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CiscoBufferResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class CiscoBufferResult
    {

        [DataMember]
        public double BufferNoMem { get; set; }
        [DataMember]
        public double BufferSmMiss { get; set; }
        [DataMember]
        public double BufferMdMiss { get; set; }
        [DataMember]
        public double BufferBgMiss { get; set; }
        [DataMember]
        public double BufferLgMiss { get; set; }
        [DataMember]
        public double BufferHgMiss { get; set; }

        /// <summary>
        /// Buffer counters start at 0, unlike the -2 that the memory values start at.
        /// </summary>
        public CiscoBufferResult()
        {
            BufferNoMem = 0;
            BufferSmMiss = 0;
            BufferMdMiss = 0;
            BufferMdMiss = 0;
            BufferBgMiss = 0;
            BufferLgMiss = 0;
            BufferHgMiss = 0;
        }

        public override string ToString()
        {
            return string.Format("BufferNoMem:{0},BufferSmMiss:{1},BufferMdMiss:{2},BufferBgMiss:{3},BufferLgMiss:{4},BufferHgMiss:{5}", BufferNoMem, BufferSmMiss, BufferMdMiss, BufferBgMiss, BufferLgMiss, BufferHgMiss);
        }
    }
}
