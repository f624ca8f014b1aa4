/*
 * Checks two ways dispatch can fail in the job engine, using hand-written objects that each fill
 * several roles at once. The first test gives a worker dispatcher one object as both its process
 * manager and its monitor. That object hands itself out as the worker and fails every submit with
 * a communication error, so the test sees whether dispatch gives up and reports that error. The
 * second test gives an agent dispatcher one object as its result store, job monitor, factory,
 * state manager, state service and job. Its asynchronous run calls back at once but fails when it
 * is ended, and the test checks the job's final state and how often the engine reacted.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ValteMex.JobEngine.Engine;
using ValteMex.JobEngine.JobStates;
using ValteMex.JobEngine.WorkerProcess;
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

            /// <summary>
            /// Counts every SubmitJob call, including each one that throws; the test reads it to
            /// check that the retries stop well short of the guard in SubmitJob.
            /// </summary>
            public int Submits { get; private set; }
            public Guid Id { get; } = Guid.NewGuid();
            public DateTime LastReceivedJob => DateTime.MinValue;
            public IWorkerProcess this[Guid workerId] => this;

            /// <summary>
            /// FindWorkerProcess and the indexer both return this object itself, so every job the
            /// dispatcher routes lands in SubmitJob below, whatever job or worker id it asks for.
            /// </summary>
            public IWorkerProcess FindWorkerProcess(JobDescription job) => this;

            public void SubmitJob(Guid jobId, JobDescription jobConfiguration, JobExecutionInfo jobExecutionInfo)
            {
                // Ends a dispatch that never gives up, so the test fails instead of hanging.
                if (++Submits > 1000)
                    throw new InvalidOperationException("Dispatch kept retrying.");
                // Every submit below the guard fails the same way, so the only error the
                // dispatcher can pass on is this JobEngineCommunicationException.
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

        /// <summary>
        /// An asynchronous job whose end fails, with the store, monitor, factory and state the worker's dispatcher
        /// runs it with.
        /// </summary>
        private class FailingAsyncJob : IResultStore, IJobMonitor, IJobFactory, IJobStateManager, IInternalJobStateService, IInternalAsyncJob
        {
            public event EventHandler ResultAdded;
            public event EventHandler ResultRemoved;
            public event JobAvailableEventHandler JobTimeout;
            public event EventHandler<JobMonitoredEventArgs> JobMonitored;
            public event EventHandler<JobMonitoredEventArgs> JobNotMonitored;

            public int StoppedTracking { get; private set; }
            public ManualResetEvent Ended { get; } = new ManualResetEvent(false);
            public long BytesUsed => 0;
            public int ThresholdByteLimit { get; set; }

            public IAsyncResult BeginExecute(IInternalJobExecutionHost host, AsyncCallback callback, object stateObject)
            {
                // The result is the task of a TaskCompletionSource that is never completed; it
                // carries stateObject as its AsyncState, so the dispatcher's callback can find the
                // state it passed in.
                IAsyncResult result = new TaskCompletionSource<object>(stateObject).Task;
                // The callback runs on the calling thread before BeginExecute returns, so the
                // dispatcher has to cope with completion arriving inside its own begin call.
                callback(result);
                // Ended is set only after the callback has returned, so once the test's wait
                // succeeds, whatever the callback did with the failing EndExecute is already
                // finished and the assertions see its outcome.
                Ended.Set();
                return result;
            }

            /// <summary>
            /// Every attempt to end the job throws, and this is the failure the test expects to
            /// leave the job Failed.
            /// </summary>
            public void EndExecute(IAsyncResult result) => throw new IOException("The device did not answer.");
            /// <summary>
            /// CreateJob and GetService both return this object, so the dispatcher builds, tracks
            /// and runs the same instance the test inspects.
            /// </summary>
            public IInternalJob CreateJob(JobDescription jobDescription) => this;
            public IInternalJobStateService GetService(Guid scheduledJobID, Guid executionJobID) => this;
            /// <summary>
            /// Counted so the test can check that the engine stops tracking the failed job exactly
            /// once.
            /// </summary>
            public void StopTrackingJob(Guid jobId) => StoppedTracking++;
            public void StartTrackingJob(Guid jobId) { }
            public void Shutdown() { }
            public void Execute(IInternalJobExecutionHost host) { }
            public void Cancel() { }
            public void AddJobResult(Guid jobId, Stream result) { }
            public void AddJobResultStreamData(Guid jobId, Stream resultStreamData) { }
            public byte[] GetJobResult(Guid jobId) => null;
            public Stream GetJobResultStream(Guid jobId) => null;
            public Stream GetJobResultStream(Guid jobId, string streamName) => null;
            public void DeleteJobResult(Guid jobId) { }
            public Stream CreateJobResult(Guid jobId) => null;
            public bool ContainsJobResult(Guid jobId) => false;
            public void DeleteOldEntries(DateTime threshold) { }
            public void PersistJobResult(Guid jobId) { }
            public void RemoveAllOrphanStates(Func<Guid, bool> isValidJob) { }
            public void Clear(Guid scheduledJobID) { }
            public Stream OpenRead() => null;
            public Stream OpenWrite() => null;
            public void Clear() { }
            public void CommitState(JobState state) { }
            public void Dispose() { }
        }

        [Fact]
        public void AJobWhoseWorkerCannotBeReachedFailsAfterTheRetries()
        {
            var worker = new UnreachableWorker();
            // The same object serves as the dispatcher's process manager and as its worker
            // monitor.
            var dispatcher = new WorkerDispatcher(worker, worker);
            DispatchErrorEventArgs error = null;
            // The handler keeps only the last error raised; if the event never fires, error stays
            // null and the first assertion fails with a NullReferenceException.
            dispatcher.DispatchError += (sender, e) => error = e;

            // The assertions follow at once, so the test relies on Dispatch raising DispatchError
            // before it returns.
            dispatcher.Dispatch(new ActiveJobSnapshot(Guid.NewGuid(), new JobDescription { TypeName = "T, A" }, new JobExecutionInfo(Guid.NewGuid())));

            Assert.IsType<JobEngineCommunicationException>(error.Error);
            // Passing this shows the dispatcher stopped retrying on its own; endless retries would
            // reach the guard in SubmitJob and raise an InvalidOperationException instead.
            Assert.True(worker.Submits < 1000);
        }

        [Fact]
        public void AnAsynchronousJobWhoseEndFailsEndsOnceAsFailed()
        {
            var job = new FailingAsyncJob();
            var dispatcher = new AgentDispatcher(job, job, job, 1, "session", job);
            int executed = 0;
            // Counts JobExecuted events; the test expects exactly one, even though the job both
            // started and failed.
            dispatcher.JobExecuted += (sender, e) => executed++;
            var activeJob = new ActiveJob(Guid.NewGuid(), new JobDescription { TypeName = "T, A" }, new JobExecutionInfo(Guid.NewGuid()));
            activeJob.Submit();

            dispatcher.Dispatch(activeJob);

            // Waits up to ten seconds, since the dispatch may run the job on another thread; a
            // false result means BeginExecute was never reached.
            Assert.True(job.Ended.WaitOne(10000));
            Assert.Equal(JobState.Failed, activeJob.State);
            Assert.Equal(1, executed);
            Assert.Equal(1, job.StoppedTracking);
        }
    }
}
