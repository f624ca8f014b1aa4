using System;
using System.Runtime.Serialization;
using ValteMex.JobEngine.Configuration;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Jobexecution info to be transported over wire to the router.
    /// </summary>
    [DataContract(Name = "JobExecutionInfo", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class JobExecutionInfo
    {
        /// <summary>
        /// Id of the job.
        /// </summary>
        [DataMember(Name = "JobID")]
        public Guid ScheduledJobID { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobExecutionInfo"/> class.
        /// </summary>
        /// <param name="ScheduledJobID"> </param>
        public JobExecutionInfo(Guid ScheduledJobID)
        {
            // The constructor parameter shares the property name, so the this qualifier is
            // required to assign the property rather than the parameter.
            this.ScheduledJobID = ScheduledJobID;
            this.ExecutionMode = JobSchedulerSettings.GetSection().JobExecutionMode;
        }

        [DataMember(Name = "ExecutionMode")]
        public JobExecutionMode ExecutionMode { get; private set; }
    }
}
