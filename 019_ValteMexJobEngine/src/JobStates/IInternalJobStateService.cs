using System;

namespace ValteMex.JobEngine.JobStates
{
    internal interface IInternalJobStateService : IJobStateService, IDisposable
    {
        /// <summary>
        /// Keeps what the execution wrote, when it finished.
        /// </summary>
        void CommitState(JobState jobFinishedStatus);
    }
}
