/*
 * Defines the result dispatcher: finished results are queued per job with an optional response
 * stream, a batch per notification address is raised through ScheduledJobFinished, and stored
 * results are read or deleted.
 */
using System;
using System.IO;
using ValteMex.JobEngine;

namespace ValteMex.JobEngine.Scheduling
{
    internal interface IResultDispatcher
    {
        event EventHandler<ScheduledJobFinishedEventArgs> ScheduledJobFinished;

        int ResultQueued { get; }

        void AddResult(ScheduledJobInfo job, JobResult result, Stream responseStream);

        void Start();

        void Join();

        void DeleteOldResults();

        Stream GetJobResultStream(Guid jobId, string streamName);

        void DeleteJobResult(Guid jobId);
    }
}
