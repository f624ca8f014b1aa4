/*
 * A worker that runs jobs, identified by Id, with the time it last received a job.
 */
using System;

namespace ValteMex.JobEngine.Engine
{
    internal interface IWorkerProcess : IJobExecutionEngine, IDisposable
    {
        Guid Id { get; }

        DateTime LastReceivedJob { get; }
    }
}
