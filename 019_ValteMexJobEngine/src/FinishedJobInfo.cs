using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Result of one execution of a scheduled job, as sent to the job's notification address.
    /// </summary>
    [DataContract(Name = "FinishedJobInfo", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class FinishedJobInfo
    {
        public FinishedJobInfo(Guid scheduledJobId, DateTime executionTime, string state, JobResult result)
        {
            ScheduledJobId = scheduledJobId;
            ExecutionTime = executionTime;
            State = state;
            Result = result;
        }

        [DataMember]
        public Guid ScheduledJobId { get; private set; }

        [DataMember]
        public DateTime ExecutionTime { get; private set; }

        /// <summary>
        /// State of the scheduled job given when it was added.
        /// </summary>
        [DataMember]
        public string State { get; private set; }

        [DataMember]
        public JobResult Result { get; private set; }
    }
}
