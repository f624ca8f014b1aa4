using System;

namespace ValteMex.JobEngine.Engine
{
    /// <summary>
    /// The engine's connection to one worker.
    /// </summary>
    internal interface IWorkerProcessProxy : IJobExecutionEngine, IDisposable
    {
        Guid Id { get; }

        void Connect();

        void Abort();

        void Terminate();
    }
}
