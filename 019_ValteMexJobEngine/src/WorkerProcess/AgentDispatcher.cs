/*
 * Runs jobs in the worker process on a bounded thread pool. Dispatch queues an ActiveJob. A pool
 * thread marks it running, starts monitor tracking, creates the job through the factory and
 * executes it either synchronously or through a Begin/End pair with a completion callback. Both
 * routes collect output in a JobResultSet behind a JobExecutionHost, merge the named streams into
 * one threshold stream and store it in the result store. They then stop tracking, set the final
 * job state and raise JobExecuted. Errors go through HandleExecutionError, which stops tracking,
 * fails the job and raises the same event.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Amib.Threading;
using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.Diagnostics;
using ValteMex.JobEngine.IO;
using ValteMex.JobEngine.JobStates;
using ValteMex.JobEngine.Streaming;
using ValteMex.Logging;

namespace ValteMex.JobEngine.WorkerProcess
{
    internal class AgentDispatcher : MarshalByRefObject, IJobDispatcher
    {
        /// <summary>
        /// Carries the job, result set and host from BeginExecuteJob to AsyncJobCompleted, which
        /// disposes them; Dispose nulls each member, so a second call does nothing.
        /// </summary>
        private class AsyncJobState : SelfSponsoredMarshalByRefObject, IDisposable
        {
            public AsyncJobState()
                : base((TimeSpan?)null)
            {
            }

            public ActiveJob Job { get; set; }
            public JobResultSet StreamSet { get; set; }
            public JobExecutionHost Host { get; set; }

            public void Dispose()
            {
                if (StreamSet != null)
                {
                    StreamSet.Dispose();
                    StreamSet = null;
                }

                if (Host != null)
                {
                    Host.Dispose();
                    Host = null;
                }

                this.RenewLease = false;
            }
        }

        private static readonly Log log = new Log();

        private IResultStore store;
        private IJobMonitor monitor;
        private IJobFactory jobFactory;
        private int sendReponseAsStreamThreshold;
        private int thresholdStreamThreshold;
        private SmartThreadPool threadPool;
        private string workerSession;
        private readonly TimeSpan objectLifetime;

        private EventHandler<JobMonitoredEventArgs> jobExecuted;
        public event EventHandler<JobMonitoredEventArgs> JobExecuted
        {
            // The add is lock-free: it combines the delegate it last read with the new handler,
            // and if another thread replaced the field in the meantime, CompareExchange returns
            // that newer delegate and the loop retries with it.
            add
            {
                EventHandler<JobMonitoredEventArgs> handler = jobExecuted;
                EventHandler<JobMonitoredEventArgs> newHandler;
                do
                {
                    newHandler = handler;
                    EventHandler<JobMonitoredEventArgs> combinedHandler = (EventHandler<JobMonitoredEventArgs>)Delegate.Combine(newHandler, value);
                    handler = Interlocked.CompareExchange(ref jobExecuted, combinedHandler, newHandler);
                }
                while (object.ReferenceEquals(handler, newHandler) == false);
            }
            remove
            {
                // Uses the same compare-and-retry loop as add, with Delegate.Remove.
                EventHandler<JobMonitoredEventArgs> handler = jobExecuted;
                EventHandler<JobMonitoredEventArgs> newHandler;
                do
                {
                    newHandler = handler;
                    EventHandler<JobMonitoredEventArgs> combinedHandler = (EventHandler<JobMonitoredEventArgs>)Delegate.Remove(newHandler, value);
                    handler = Interlocked.CompareExchange(ref jobExecuted, combinedHandler, newHandler);
                }
                while (object.ReferenceEquals(handler, newHandler) == false);
            }
        }

        private IJobStateManager jobStateManager;

        /// <summary>
        /// The four dependencies are checked for null; workerSession is not checked, though it
        /// later forms part of the result-file directory.
        /// </summary>
        public AgentDispatcher(IResultStore store, IJobMonitor monitor, IJobFactory jobFactory, int maxConcurrentJobs, string workerSession, IJobStateManager jobStateManager)
        {
            if (store == null)
            {
                throw new ArgumentNullException("store");
            }
            if (monitor == null)
            {
                throw new ArgumentNullException("monitor");
            }
            if (jobFactory == null)
            {
                throw new ArgumentNullException("jobFactory");
            }
            if (jobStateManager == null)
            {
                throw new ArgumentNullException("jobStateManager");
            }

            this.objectLifetime = WorkerProcessSettings.GetSection().ObjectLifetimeLease;
            this.store = store;
            this.monitor = monitor;
            this.jobFactory = jobFactory;
            this.jobStateManager = jobStateManager;
            this.workerSession = workerSession;
            this.sendReponseAsStreamThreshold = WorkerProcessSettings.GetSection().SendReponseAsStreamThreshold;
            this.thresholdStreamThreshold = WorkerProcessSettings.GetSection().ThresholdStreamByteThreshold;
            // This is the SmartThreadPool with a 600000 ms (ten-minute) idle timeout, at most
            // maxConcurrentJobs threads and at least one thread, so at most that many jobs execute
            // at once.
            this.threadPool = new SmartThreadPool(600000, maxConcurrentJobs, 1);
        }

        public void Cancel(ActiveJob activeJob)
        {
            if (activeJob == null)
            {
                throw new ArgumentNullException("activeJob");
            }

            if (log.IsDebugEnabled)
            {
                log.Debug("Cancel");
            }
            // The ActiveJob is marked first, so a job that has not been created yet, or has
            // already finished (Job is null), still has its cancellation recorded.
            activeJob.Cancel();

            IInternalJob job = null;
            lock (activeJob)
            {
                job = activeJob.Job;
            }

            try
            {
                // this can throw an exception if the other AppDomain does not exist
                if (job != null)
                {
                    job.Cancel();
                }
            }
            catch (System.Runtime.Remoting.RemotingException e)
            {
                // Only remoting failures are swallowed; any other exception from the job's Cancel
                // reaches the caller.
                log.Warn(string.Format(CultureInfo.InvariantCulture, "Cancel failed for job {0}", activeJob.JobId), e);
            }
        }

        public void Dispatch(ActiveJob activeJob)
        {
            if (activeJob == null)
            {
                throw new ArgumentNullException("activeJob");
            }

            // Returns at once; the job runs later on a pool thread in WorkItemDispatched.
            this.threadPool.QueueWorkItem(new Action<ActiveJob>(this.WorkItemDispatched), activeJob);
        }

        private void WorkItemDispatched(object state)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            ActiveJob activeJob = (ActiveJob)state;

            try
            {
                // The order matters: the job is marked running and tracked before it is executed,
                // so the tracking that JobCompleted and HandleExecutionError stop has already
                // begun.
                activeJob.Run();
                this.monitor.StartTrackingJob(activeJob.JobId);
                this.ExecuteJob(activeJob);
            }
            catch (Exception ex)
            {
                log.Error(string.Format(CultureInfo.InvariantCulture, "Execute failed for job {0}", activeJob.JobId), ex);
                // Fatal exceptions are rethrown without failing the job or raising JobExecuted;
                // all other exceptions become a job failure. For async jobs, only errors raised
                // before BeginExecute returns arrive here.
                if (ExceptionUtils.IsFatal(ex))
                {
                    throw;
                }

                HandleExecutionError(activeJob, ex);
            }
        }

        private void HandleExecutionError(ActiveJob activeJob, Exception e)
        {
            this.monitor.StopTrackingJob(activeJob.JobId);
            activeJob.Fail(e);
            this.OnJobExecuted(new JobMonitoredEventArgs(activeJob.JobId, activeJob.TerminationRequested));
        }

        private void JobCompleted(ActiveJob activeJob)
        {
            this.monitor.StopTrackingJob(activeJob.JobId);
            // A job left in Canceling after execution ends as canceled, even though its result has
            // already been stored.
            if (activeJob.State == JobState.Canceling)
            {
                activeJob.Cancel();
            }
            else
            {
                activeJob.Finish();
            }

            this.OnJobExecuted(new JobMonitoredEventArgs(activeJob.JobId, activeJob.TerminationRequested));
        }

        private void ExecuteJob(ActiveJob activeJob)
        {
            using (log.Block())
            {
                IInternalJob job = jobFactory.CreateJob(activeJob.JobDescription);
                // Job is set before execution so that Cancel can reach the running job.
                activeJob.Job = job;
                if (activeJob.SupportsAsync)
                {
                    this.BeginExecuteJob(activeJob);
                }
                else
                {
                    this.ExecuteJobSynchronously(activeJob);
                }
            }
        }

        private void ExecuteJobSynchronously(ActiveJob activeJob)
        {
            try
            {
                // If Execute or the storing throws, JobCompleted is skipped and the exception goes
                // to WorkItemDispatched; the finally block still clears Job so a late Cancel does
                // not reach the finished job.
                using (JobResultSet streamSet = new JobResultSet(activeJob.JobId, this.thresholdStreamThreshold, this.workerSession, this.objectLifetime))
                using (JobExecutionHost host = new JobExecutionHost(streamSet, activeJob, this.objectLifetime, this.jobStateManager))
                {
                    // The host registers itself as both services, so the job stores its results
                    // and reports progress through the same host.
                    host.AddService(typeof(IInternalJobResultStorageService), host);
                    host.AddService(typeof(IInternalJobProgressService), host);
                    activeJob.Job.Execute(host);
                    this.StoreJobResult(activeJob, streamSet);
                    // This is copied before JobCompleted so that the JobExecuted arguments carry
                    // the worker-termination request.
                    activeJob.TerminationRequested = host.TerminationRequested;
                    if (activeJob.TerminationRequested)
                    {
                        log.Info("Job has requested termination of the worker.");
                    }

                    this.JobCompleted(activeJob);
                }
            }
            finally
            {
                activeJob.Job = null;
            }
        }


        private void StoreJobResult(ActiveJob activeJob, IJobResultSet streamSet)
        {
            // The file name is "{jobId}-{new guid}", so two result files never share a name, and
            // it sits under the worker session's folder in AgentDispatcherRoot.
            using (ThresholdStream memoryOrFileStream = new ThresholdStream(this.thresholdStreamThreshold, Path.Combine(WellKnownLocations.AgentDispatcherRoot, this.workerSession), string.Format("{0}-{1}", activeJob.JobId, Guid.NewGuid())))
            {
                // With no streams, an empty stream is still stored, so each successful job gets a
                // result entry.
                if (streamSet.StreamCount > 0)
                {
                    using (NamedStreamConcat sourceStream = new NamedStreamConcat(streamSet, this.sendReponseAsStreamThreshold))
                    {
                        StreamCopier.Copy(sourceStream, memoryOrFileStream);
                    }
                }

                this.store.AddJobResult(activeJob.JobId, memoryOrFileStream);
            }
        }
        
        private void BeginExecuteJob(ActiveJob activeJob)
        {
            // These objects are not in using blocks because they must outlive this method;
            // ownership passes to the AsyncJobState that the callback disposes.
            JobResultSet streamSet = new JobResultSet(activeJob.JobId, this.thresholdStreamThreshold, this.workerSession, this.objectLifetime);
            JobExecutionHost host = new JobExecutionHost(streamSet, activeJob, this.objectLifetime, this.jobStateManager);
            host.AddService(typeof(IInternalJobResultStorageService), host);
            host.AddService(typeof(IInternalJobProgressService), host);
            AsyncJobState state = new AsyncJobState() {Job=activeJob, Host=host, StreamSet=streamSet};
            ((IInternalAsyncJob)activeJob.Job).BeginExecute(host, AsyncJobCompleted, state);
        }

        private void AsyncJobCompleted(IAsyncResult result)
        {
            // A null AsyncState is turned into an InvalidCastException; a state of the wrong type
            // already fails at the cast.
            AsyncJobState state = (AsyncJobState)result.AsyncState;
            if (state == null)
            {
                throw new InvalidCastException("AsyncJobState");
            }

            bool failed = false;
            try
            {
                ((IInternalAsyncJob)state.Job.Job).EndExecute(result);
                this.StoreJobResult(state.Job, state.StreamSet);
            }
            catch (Exception ex)
            {
                log.Error(string.Format(CultureInfo.InvariantCulture, "Execute failed for job {0}", state.Job.JobId), ex);
                if (ExceptionUtils.IsFatal(ex))
                {
                    throw;
                }

                // The job fails here, and the finally block then leaves out JobCompleted, so
                // JobExecuted is raised once.
                failed = true;
                HandleExecutionError(state.Job, ex);
            }
            finally
            {
                // Job is cleared before JobCompleted so that Cancel no longer reaches the finished
                // job.
                state.Job.Job = null;
                if (!failed)
                {
                    this.JobCompleted(state.Job);
                }
                // Being in the finally block, the disposal runs on every route, including a
                // rethrown fatal exception.
                state.Dispose();
            }
        }

        private void OnJobExecuted(JobMonitoredEventArgs e)
        {
            // Handlers run synchronously on whichever thread finished the job: a pool thread or
            // the async completion thread.
            if (jobExecuted != null)
            {
                jobExecuted(this, e);
            }
        }

        /// <summary>
        /// A null lease gives this remoted dispatcher an unlimited lifetime, so remoting never
        /// expires it while the worker runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
