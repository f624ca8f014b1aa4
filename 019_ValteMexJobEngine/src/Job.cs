/*
 * An abstract IJob base that refuses a null description and exposes it to subclasses, which supply
 * Execute and Cancel.
 */
using System;
using ValteMex.JobEngine.Streaming;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Base of jobs that are built with their description.
    /// </summary>
    public abstract class Job : IJob
    {
        protected Job(JobDescription jobDescription)
        {
            // Checking here lets subclasses read JobDescription without null checks.
            if (jobDescription == null) throw new ArgumentNullException("jobDescription");
            JobDescription = jobDescription;
        }

        protected JobDescription JobDescription { get; private set; }

        public abstract void Execute(IJobResultStorage output);

        public abstract void Cancel();
    }
}
