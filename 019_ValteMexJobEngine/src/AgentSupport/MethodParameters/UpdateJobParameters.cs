/*
 * Carries a job id, the scheduled job and an execute-immediately flag for an update message, with
 * the id written under two data member names.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine.AgentSupport.MethodParameters
{
    [DataContract(Name = "UpdateJobParameters", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    internal class UpdateJobParameters
    {
        #region .Ctors

        public UpdateJobParameters(Guid jobId, ScheduledJob job, bool executeImmediately)
        {
            JobId = jobId;
            // The same id fills both properties, so a receiver gets an identical Guid from either
            // member.
            JobIdForJE2_9 = jobId;
            Job = job;
            ExecuteImmediately = executeImmediately;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Serialized under the member name Frequency, though it holds the job id Guid.
        /// </summary>
        [DataMember(Name = "Frequency")]
        public Guid JobIdForJE2_9 { get; private set; }

        [DataMember(Name = "JobId")]
        public Guid JobId { get; private set; }

        [DataMember(Name = "Job")]
        public ScheduledJob Job { get; private set; }

        [DataMember(Name = "ExecuteImmediately")]
        public bool ExecuteImmediately { get; private set; }

        #endregion
    }
}
