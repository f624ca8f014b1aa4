/*
 * Holds the engine's view of one active job: the latest JobResult received for it, the worker it
 * runs on, and when its state last changed. A new snapshot starts in Starting with the timestamp
 * set to now. Replacing the result, under a lock on the instance, moves LastStateChange only when
 * the state differs, so repeated results in the same state keep the earlier time.
 */
using System;

namespace ValteMex.JobEngine.Engine
{
    class ActiveJobSnapshot : ActiveJobBase
    {
        private JobResult jobResult;
        private Guid workerId;
        private DateTime lastStateChange;

        public ActiveJobSnapshot(Guid jobId, JobDescription jobDescription, JobExecutionInfo jobExecutionInfo)
            : base(jobId, jobDescription, jobExecutionInfo)
        {
            jobResult = new JobResult(jobId, JobState.Starting);
            lastStateChange = DateTime.UtcNow;
        }

        public JobState State
        {
            get
            {
                lock (this)
                {
                    return jobResult.State;
                }
            }
        }

        public JobResult LatestJobResult
        {
            get
            {
                lock (this)
                {
                    return jobResult;
                }
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                lock (this)
                {
                    // A progress update while Running, for example, carries the same state and
                    // leaves the timestamp alone.
                    if (this.jobResult.State != value.State)
                    {
                        lastStateChange = DateTime.UtcNow;
                    }
                    this.jobResult = value;
                }
            }
        }

        public Guid WorkerId
        {
            get { return workerId; }
            set { workerId = value; }
        }

        public DateTime LastStateChange
        {
            get { return lastStateChange; }
        }
    }
}
