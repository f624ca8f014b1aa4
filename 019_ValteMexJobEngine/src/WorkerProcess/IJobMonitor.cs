/*
 * A job is tracked by its id from StartTrackingJob until StopTrackingJob. The events report
 * timeouts, and whether or not a job was taken under monitoring.
 */
using System;

namespace ValteMex.JobEngine.WorkerProcess
{
    /// <summary>
    /// Watches running jobs for their timeout.
    /// </summary>
    internal interface IJobMonitor
    {
        event JobAvailableEventHandler JobTimeout;
        event EventHandler<JobMonitoredEventArgs> JobMonitored;
        event EventHandler<JobMonitoredEventArgs> JobNotMonitored;

        void StartTrackingJob(Guid jobId);

        void StopTrackingJob(Guid jobId);

        void Shutdown();
    }
}
