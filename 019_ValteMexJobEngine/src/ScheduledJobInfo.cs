using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// A scheduled job as the scheduler holds it: its id and its last and next execution.
    /// </summary>
    [DataContract(Name = "ScheduledJobInfo", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class ScheduledJobInfo
    {
        public ScheduledJobInfo(Guid id, ScheduledJob scheduledJob, DateTime lastExecution, DateTime nextExecution, long timestamp)
        {
            Id = id;
            ScheduledJob = scheduledJob;
            LastExecution = lastExecution;
            NextExecution = nextExecution;
            Timestamp = timestamp;
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public ScheduledJob ScheduledJob { get; set; }

        [DataMember]
        public DateTime LastExecution { get; set; }

        [DataMember]
        public DateTime NextExecution { get; set; }

        /// <summary>
        /// Queue order of jobs due at the same time.
        /// </summary>
        public long Timestamp { get; set; }
    }
}
