using System;

namespace ValteMex.JobEngine.Engine
{
    /// <summary>
    /// The execution engine as the scheduler uses it: submitted jobs come back through the
    /// events.
    /// </summary>
    internal interface IJobEngine : IJobExecutionEngine
    {
        event EventHandler<JobCompleteEventArgs> JobComplete;
        event EventHandler<JobProgressEventArgs> JobProgress;

        void DeleteOldJobExecutions();
    }
}
