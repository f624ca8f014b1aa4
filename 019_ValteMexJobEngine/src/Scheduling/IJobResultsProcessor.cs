/*
 * Results processor with a capability flag, a batch result handler that reports success as a bool
 * against a job store, and per-job progress reports.
 */
using System;
using ValteMex.JobEngine;

namespace ValteMex.JobEngine.Scheduling
{
    public interface IJobResultsProcessor
    {
        bool CanProcessResults { get; }
        bool ProcessResults(Uri notificationUri, FinishedJobInfo[] jobs, IScheduledJobStore store);

        void ProcessProgress(Uri notificationUri, Guid jobId, string state, string progress);
    }
}
