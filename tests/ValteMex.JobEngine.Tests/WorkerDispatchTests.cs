using System;
using System.IO;
using ValteMex.JobEngine.Engine;
using Xunit;

namespace ValteMex.JobEngine.Tests
{
    public class WorkerDispatchTests
    {
        /// <summary>
        /// A worker that never takes a job, found by a manager and watched by a monitor that do
        /// nothing else.
        /// </summary>
        private class UnreachableWorker : IWorkerProcessManager, IWorkerMonitor, IWorkerProcess
        {
            public event EventHandler<WorkerChangedEventArgs> WorkerProcessAdded;
            public event EventHandler WorkerProcessRemoved;
            public event EventHandler<JobProgressEventArgs> JobProgress;
            public event EventHandler<JobLostEventArgs> JobLost;
            public event EventHandler<JobMonitoredEventArgs> JobTracked;
            public event EventHandler<JobMonitoredEventArgs> JobNotTracked;
            public event EventHandler<JobCompleteEventArgs> JobComplete;
            public event EventHandler<WorkerHungEventArgs> HungWorkerDetected;
            public event EventHandler<WorkerHungEventArgs> IdleWorkerDetected;
            public event EventHandler<WorkerHungEventArgs> TerminateWorkerRequestDetected;

            public int Submits { get; private set; }
            public Guid Id { get; } = Guid.NewGuid();
            public DateTime LastReceivedJob => DateTime.MinValue;
            /// <summary>
            /// Every worker ID resolves to this same object.
            /// </summary>
            public IWorkerProcess this[Guid workerId] => this;

            /// <summary>
            /// Every job is sent to this worker.
            /// </summary>
            public IWorkerProcess FindWorkerProcess(JobDescription job) => this;

            public void SubmitJob(Guid jobId, JobDescription jobConfiguration, JobExecutionInfo jobExecutionInfo)
            {
                // Ends a dispatch that never gives up, so the test fails instead of hanging.
                if (++Submits > 1000)
                    throw new InvalidOperationException("Dispatch kept retrying.");
                // Each submit fails with a communication error, the kind of error a dispatch is
                // expected to retry.
                throw new JobEngineCommunicationException("The worker's pipe is closed.");
            }

            public void IsolateWorkerProcess(Guid workerId) { }
            public void IsolateWorkerProcess(PluginInfo pluginInfo) { }
            public void ShutdownIdleWorkerProcess(Guid workerId) { }
            public void StartTrackingJob(Guid jobId) { }
            public void Shutdown() { }
            public void CancelJob(Guid jobId) { }
            public JobResult[] GetJobResult(Guid[] jobId) => null;
            public Stream GetJobResultStream(Guid jobId) => null;
            public void CleanupJobResults(Guid[] jobIds) { }
            public InstalledPlugin[] GetInstalledPlugins() => null;
            public bool IsTerminationRequested() => false;
            public void Dispose() { }
        }

        [Fact]
        public void AJobWhoseWorkerCannotBeReachedFailsAfterTheRetries()
        {
            var worker = new UnreachableWorker();
            // The same object serves as both the manager and the monitor.
            var dispatcher = new WorkerDispatcher(worker, worker);
            DispatchErrorEventArgs error = null;
            dispatcher.DispatchError += (sender, e) => error = e;

            // Dispatch returns only after it gives up, since the error is read right afterwards.
            dispatcher.Dispatch(new ActiveJobSnapshot(Guid.NewGuid(), new JobDescription { TypeName = "T, A" }, new JobExecutionInfo(Guid.NewGuid())));

            // If DispatchError never fires, error stays null and this line throws.
            Assert.IsType<JobEngineCommunicationException>(error.Error);
            // Fewer than 1000 submits shows that the dispatcher stopped by itself, not at the
            // worker's guard.
            Assert.True(worker.Submits < 1000);
        }
    }
}
