using System;

namespace ValteMex.JobEngine.WorkerProcess
{
    /// <summary>
    /// Orders submitted jobs; JobAvailable is raised for each job when its turn comes.
    /// </summary>
    internal interface IJobQueueManager
    {
        event EventHandler<JobAvailableEventArgs> JobAvailable;

        void EnqueueJob(Guid jobId, JobPriority priority);

        void Start();

        void Stop();
    }
}
