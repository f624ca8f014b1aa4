/*
 * Events report each job's progress, completion or loss and whether it is being tracked, plus
 * worker conditions: hung, idle or requesting termination.
 */
using System;

namespace ValteMex.JobEngine.Engine
{
    /// <summary>
    /// Polls the workers for the state of the jobs they run.
    /// </summary>
    internal interface IWorkerMonitor
    {
        event EventHandler<JobProgressEventArgs> JobProgress;
        event EventHandler<JobLostEventArgs> JobLost;
        event EventHandler<JobMonitoredEventArgs> JobTracked;
        event EventHandler<JobMonitoredEventArgs> JobNotTracked;
        event EventHandler<JobCompleteEventArgs> JobComplete;
        /// <summary>
        /// All three worker-condition events share WorkerHungEventArgs.
        /// </summary>
        event EventHandler<WorkerHungEventArgs> HungWorkerDetected;
        event EventHandler<WorkerHungEventArgs> IdleWorkerDetected;
        event EventHandler<WorkerHungEventArgs> TerminateWorkerRequestDetected;

        void StartTrackingJob(Guid jobId);

        void Shutdown();
    }
}
