/*
 * Starts and cancels active jobs, and reports through JobExecuted when a job has run.
 */
using System;

namespace ValteMex.JobEngine.WorkerProcess
{
    internal interface IJobDispatcher
    {
        event EventHandler<JobMonitoredEventArgs> JobExecuted;

        void Dispatch(ActiveJob activeJob);

        void Cancel(ActiveJob activeJob);
    }
}
