/*
 * Data contract for one scheduled polling task: the node and task type, optional PollingJobID,
 * HostID and VCenterID, timing limits, and the outcome of the last poll. Each timing value is
 * stored as whole seconds in an int data member, with a TimeSpan property reading and writing that
 * same field.
 */
#region

using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.SerializableRawStructures;

#endregion

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "PollingTask", Namespace = VICommonContracts.NAMESPACE)]
    public class PollingTask
    {
        [DataMember]
        public int NodeID { get; set; }
        [DataMember]
        public int PollingTaskTypeID { get; set; }
        [DataMember]
        public Guid? PollingJobID { get; set; }
        [DataMember]
        public int? HostID { get; set; }
        [DataMember]
        public int? VCenterID { get; set; }
        
        [DataMember]
        public int PollingIntervalSec { get; set; }

        /// <summary>
        /// XmlIgnore and the lack of DataMember keep the TimeSpan views out of both serializers, so
        /// only the seconds fields travel.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan PollingInterval
        {
            get { return TimeSpan.FromSeconds(PollingIntervalSec); }
            // The cast truncates fractional seconds: assigning TimeSpan.FromSeconds(90.7) stores
            // 90, and reading back gives 00:01:30.
            set { PollingIntervalSec = (int)value.TotalSeconds; }
        }

        [DataMember]
        public int JobTimeoutSec { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan JobTimeout
        {
            get { return TimeSpan.FromSeconds(JobTimeoutSec); }
            set { JobTimeoutSec = (int)value.TotalSeconds; }
        }

        [DataMember]
        public int APITimeoutSec { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan APITimeout
        {
            get { return TimeSpan.FromSeconds(APITimeoutSec); }
            set { APITimeoutSec = (int)value.TotalSeconds; }
        }

        [DataMember]
        public DateTime? LastPoll { get; set; }
        [DataMember]
        public PollStatus? LastPollStatus { get; set; }
        [DataMember]
        public string LastPollStatusMessage { get; set; }
    }
}
