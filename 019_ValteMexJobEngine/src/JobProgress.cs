/*
 * Data contract pairing a scheduled job id with free-form state and progress text, all set in the
 * constructor; the serializer fills the private setters on receipt.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [DataContract(Name = "JobProgress", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class JobProgress
    {
        /// <summary>
        /// No checks are made, so null state or progress text passes through and is serialized as
        /// null.
        /// </summary>
        public JobProgress(Guid scheduledJobId, string state, string progress)
        {
            ScheduledJobId = scheduledJobId;
            State = state;
            Progress = progress;
        }

        [DataMember]
        public Guid ScheduledJobId { get; private set; }

        [DataMember]
        public string State { get; private set; }

        [DataMember]
        public string Progress { get; private set; }
    }
}
