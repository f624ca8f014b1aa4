/*
 * Holds the identity of an active job: its id, its description and its execution info, all set
 * once by the constructor of a derived class. The getters only read those values back and never
 * replace them.
 */
using System;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Common parent of all active job classes.
    /// </summary>
    public abstract class ActiveJobBase
    {
        private Guid jobId;
        private JobDescription jobDescription;

        /// <summary>
        /// The description and the execution info must not be null. The id is a struct and is not
        /// checked, so Guid.Empty is accepted.
        /// </summary>
        protected ActiveJobBase(Guid jobId, JobDescription jobDescription, JobExecutionInfo jobExecutionInfo)
        {
            if(jobDescription == null)
            {
                throw new ArgumentNullException("jobDescription");
            }

            if(jobExecutionInfo == null)
            {
                throw new ArgumentNullException("jobExecutionInfo");
            }

            this.jobId = jobId;
            this.jobDescription = jobDescription;
            this.JobExecutionInfo = jobExecutionInfo;
        }

        public Guid JobId
        {
            get { return jobId; }
        }

        public JobDescription JobDescription
        {
            get { return jobDescription; }
        }

        public JobExecutionInfo JobExecutionInfo
        {
            get;
            // The setter is private and only the constructor calls it, so the execution info
            // reference is fixed for the life of the object.
            private set;
        }
    }
}
