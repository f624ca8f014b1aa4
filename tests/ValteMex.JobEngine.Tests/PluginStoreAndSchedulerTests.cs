/*
 * Tests two parts of the job engine: PluginStore reading plugin manifests from a folder, and the
 * Scheduler loop running a recurring job against an in-process engine and dispatcher defined
 * below. The scheduler test runs Schedule on its own thread, waits until the dispatcher has
 * received a result, then signals the stop event and joins the thread before asserting anything.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using ValteMex.JobEngine.Engine;
using ValteMex.JobEngine.Scheduling;
using ValteMex.JobEngine.Throttling;
using Xunit;

namespace ValteMex.JobEngine.Tests
{
    public class PluginStoreAndSchedulerTests
    {
        [Fact]
        public void TwoManifestsOfOneAssemblyGiveOnePlugin()
        {
            // A uniquely named folder keeps other runs' manifests out; the finally block deletes
            // it even when an assertion fails.
            string folder = Path.Combine(Path.GetTempPath(), "PluginStoreTest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // Two manifests with different names point at the same assembly, and the store is
                // expected to report one plugin for them.
                foreach (string name in new[] { "Polling", "PollingCopy" })
                    new XElement("plugin", new XElement("assemblyName", "ValteMex.Polling"), new XElement("name", name),
                        new XElement("rootPath", folder)).Save(Path.Combine(folder, name + ".plugin"));

                using (var store = new PluginStore(folder))
                {
                    Assert.Equal("ValteMex.Polling", Assert.Single(store.GetPlugins()).AssemblyName);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RecurringJobThatFinishesAtOnceIsScheduledAgain()
        {
            var store = new ScheduledJobStore(new InMemoryScheduledJobDal());
            // A ten-minute frequency, so after the run the job's next execution is expected
            // between nine and ten minutes from now.
            store.AddJob(Guid.NewGuid(), new ScheduledJob(new JobDescription { TypeName = "T, A" }, TimeSpan.FromMinutes(10), "net.tcp://127.0.0.1:1/x", null));
            var dispatcher = new CollectingResultDispatcher();
            var scheduler = new Scheduler(store, new AtOnceEngine(), dispatcher, new ThrottleGroupCache());

            using (var stop = new ManualResetEvent(false))
            {
                var thread = new Thread(() => scheduler.Schedule(stop));
                thread.Start();
                // The wait is bounded at ten seconds, so a scheduler that never dispatches makes
                // the result check fail instead of blocking here forever.
                dispatcher.Added.WaitOne(TimeSpan.FromSeconds(10));
                stop.Set();
                thread.Join();
            }

            // The null-conditional access turns a missing result into a failed equality rather
            // than a NullReferenceException.
            Assert.Equal(JobState.Complete, dispatcher.Result?.State);
            // The job must still be stored after it completes, and rescheduled one period ahead;
            // the nine-minute lower bound allows for time passing between the run and this check.
            Assert.InRange(Assert.Single(store.EnumerateScheduledJobs()).NextExecution, DateTime.UtcNow.AddMinutes(9), DateTime.UtcNow.AddMinutes(10));
        }

        /// <summary>
        /// Finishes each job inside SubmitJob, as a fast job on the engine thread may.
        /// </summary>
        private class AtOnceEngine : IJobEngine
        {
            public event EventHandler<JobCompleteEventArgs> JobComplete;
            public event EventHandler<JobProgressEventArgs> JobProgress;
            /// <summary>
            /// Raises JobComplete on the caller's thread before SubmitJob returns; the event is
            /// invoked without a null check, so the scheduler has to subscribe before it submits a
            /// job.
            /// </summary>
            public void SubmitJob(Guid jobId, JobDescription jobConfiguration, JobExecutionInfo jobExecutionInfo) => JobComplete(this, new JobCompleteEventArgs(new JobResult(jobId, JobState.Complete)));
            public void DeleteOldJobExecutions() { }
            public void Shutdown() { }
            public void CancelJob(Guid jobId) { }
            public JobResult[] GetJobResult(Guid[] jobId) => null;
            public Stream GetJobResultStream(Guid jobId) => null;
            public void CleanupJobResults(Guid[] jobIds) { }
            public InstalledPlugin[] GetInstalledPlugins() => null;
            public bool IsTerminationRequested() => false;
        }

        private class CollectingResultDispatcher : IResultDispatcher
        {
            /// <summary>
            /// Set by AddResult so the test thread can wait for the first result.
            /// </summary>
            public readonly ManualResetEvent Added = new ManualResetEvent(false);
            public JobResult Result;
            public event EventHandler<ScheduledJobFinishedEventArgs> ScheduledJobFinished;
            public int ResultQueued => 0;
            public void AddResult(ScheduledJobInfo job, JobResult result, Stream responseStream)
            {
                Result = result;
                Added.Set();
            }
            public void Start() { }
            public void Join() { }
            public void DeleteOldResults() { }
            public Stream GetJobResultStream(Guid jobId, string streamName) => null;
            public void DeleteJobResult(Guid jobId) { }
        }
    }
}
