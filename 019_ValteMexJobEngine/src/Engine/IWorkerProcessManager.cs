using System;

namespace ValteMex.JobEngine.Engine
{
    internal interface IWorkerProcessManager
    {
        event EventHandler<WorkerChangedEventArgs> WorkerProcessAdded;
        event EventHandler WorkerProcessRemoved;

        /// <summary>
        /// A worker for the job's plug-in with room for one more job, reserved for it.
        /// </summary>
        IWorkerProcess FindWorkerProcess(JobDescription job);

        void IsolateWorkerProcess(Guid workerId);

        void IsolateWorkerProcess(PluginInfo pluginInfo);

        void ShutdownIdleWorkerProcess(Guid workerId);

        void Shutdown();

        IWorkerProcess this[Guid workerId] { get; }
    }
}
