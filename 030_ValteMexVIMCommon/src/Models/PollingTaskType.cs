/*
 * Data contract describing a kind of polling task by ID, name and description, with its polling
 * interval, job timeout and API timeout. Unlike PollingTask, these are serialized as TimeSpan
 * values rather than as seconds.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.SerializableRawStructures;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "PollingTaskType", Namespace = VICommonContracts.NAMESPACE)]
    public class PollingTaskType
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public TimeSpan PollingInterval { get; set; }

        [DataMember]
        public TimeSpan JobTimeout { get; set; }

        [DataMember]
        public TimeSpan APITimeout { get; set; }
    }
}
