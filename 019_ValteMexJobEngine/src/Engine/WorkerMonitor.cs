/*
 * Polls worker processes on a background thread and turns what they report into job events.
 * StartTrackingJob files a job under its worker in the runningJobs dictionary. Each cycle copies
 * the worker ids, asks each worker for the results of its jobs, and pushes streamed results into
 * the result store. It then sorts each result into progress, canceling (with a hang timeout) or
 * terminal, and asks the worker to clean up finished results. Workers that fail to respond lose
 * their jobs, and idle or hung workers are dropped. All per-worker state changes happen under the
 * runningJobs lock, and every event is raised after that lock is released.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using ValteMex.Logging;
using System.Threading.Tasks;
using ValteMex.JobEngine.Streaming;
using ValteMex.JobEngine.Configuration;

namespace ValteMex.JobEngine.Engine
{
    /// <summary>
    /// Monitors running jobs by constantly querying the job workers.
    /// </summary>
    /// <remarks>
    /// Very thread-safe.
    /// </remarks>
    internal class WorkerMonitor : IWorkerMonitor
    {
        private static readonly Log log = new Log();
        
        /// <summary>
        /// Read from settings in the constructor. It is both the wait between polling cycles and
        /// the time the shutdown wait blocks.
        /// </summary>
        private readonly TimeSpan MonitorFrequency;

        private ManualResetEvent shutdown = new ManualResetEvent(false);
        private Thread tracker;

        private ActiveJobsJournal<ActiveJobSnapshot> journal;
        private IWorkerProcessManager manager;
        private IResultStore store;

        /// <summary>
        /// Byte threshold from settings. It is handed to every ThresholdStream created for a
        /// streamed job result.
        /// </summary>
        private int thresholdStreamThreshold;
        /// <summary>
        /// How long a job may stay in Canceling after it is first seen in that state before it is
        /// treated as hung.
        /// </summary>
        private TimeSpan jobHungTimeout;
        /// <summary>
        /// A worker's hung-job count must equal this exactly for HungWorkerDetected to fire, and it
        /// fires at most once per WorkerInfo.
        /// </summary>
        private int maxHangJobs;

        /// <summary>
        /// Per-worker bookkeeping. Its lists and flags are changed only while the runningJobs lock
        /// is held.
        /// </summary>
        private class WorkerInfo
        {
            private List<Guid> runningJobs = new List<Guid>();
            private List<Guid> hungJobs = new List<Guid>();
            /// <summary>
            /// Each pair holds a job id and the UTC time the job was first seen in Canceling. The
            /// timeout is measured from that time.
            /// </summary>
            private List<KeyValuePair<Guid, DateTime>> cancelingJobs = new List<KeyValuePair<Guid, DateTime>>();
            private bool hangNotified;
            private bool terminationRequested;

            public List<Guid> RunningJobs
            {
                get { return runningJobs; }
            }

            public List<KeyValuePair<Guid, DateTime>> CancelingJobs
            {
                get { return cancelingJobs; }
            }
            
            public List<Guid> HungJobs
            {
                get { return hungJobs; }
            }

            public bool HangNotified
            {
                get { return this.hangNotified; }
                set { this.hangNotified = value; }
            }

            public bool TerminationRequested
            {
                get { return this.terminationRequested; }
                set { this.terminationRequested = value; }
            }

        }

        /// <summary>
        /// Keyed by worker process id. An entry appears when a worker is added or a job is tracked
        /// on it. It disappears when the worker is found idle or unavailable, so later cycles skip
        /// it.
        /// </summary>
        private Dictionary<Guid, WorkerInfo> runningJobs = new Dictionary<Guid, WorkerInfo>();

        public WorkerMonitor(
            ActiveJobsJournal<ActiveJobSnapshot> journal, 
            IWorkerProcessManager manager, 
            IResultStore store,
            TimeSpan jobHungTimeout,
            int maxHangJobs)
        {
            if (journal == null)
            {
                throw new ArgumentNullException("activeJobs");
            }

            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            if (store == null)
            {
                throw new ArgumentNullException("store");
            }

            // Settings are read once here. A change in configuration does not affect a monitor
            // that is already running.
            this.MonitorFrequency = JobEngineSettings.GetSection().WorkerMonitoringPeriod;

            this.journal = journal;
            this.manager = manager;
            this.store = store;

            this.jobHungTimeout = jobHungTimeout;
            this.maxHangJobs = maxHangJobs;

            this.thresholdStreamThreshold = JobEngineSettings.GetSection().ThresholdStreamByteThreshold;

            // Subscribing before the thread starts gives new workers an entry even before any job
            // is tracked on them. Idle detection can then remove them later.
            this.manager.WorkerProcessAdded += OnWorkerProcessAdded;

            if (JobEngineSettings.GetSection().WorkerProcessMultiThreaded)
            {
                this.tracker = new Thread(MonitorMainMultiThreaded);
            }
            else
            {
                this.tracker = new Thread(MonitorMain);
            }

            this.tracker.Name = "WorkerProcessMonitor";
            // Polling starts in the constructor, so the monitor is live as soon as it is built. It
            // stops only through Shutdown.
            this.tracker.Start();
        }

        /// <summary>
        /// Instructs the monitor to start tracking the specified job.
        /// </summary>
        public void StartTrackingJob(Guid jobId)
        {
            ActiveJobSnapshot activeJob = journal.FindJob(jobId);
            Guid workerProcessId;
            // The snapshot is locked only to read WorkerId. A job with no worker yet cannot be
            // tracked and throws instead.
            lock (activeJob)
            {
                if (activeJob.WorkerId == Guid.Empty)
                {
                    throw new InvalidOperationException("Cannot start tracking a job if no worker process has been associated");
                }

                workerProcessId = activeJob.WorkerId;
            }

            lock (this.runningJobs)
            {
                if (!this.runningJobs.ContainsKey(workerProcessId))
                {
                    // The entry is created on demand, so tracking works even if the
                    // WorkerProcessAdded event for this worker was never received.
                    this.runningJobs.Add(workerProcessId, new WorkerInfo());
                }

                this.runningJobs[workerProcessId].RunningJobs.Add(jobId);
            }

            // Raised on the caller's thread, unlike the progress and completion events, which come
            // from the polling thread or a pool task.
            this.OnJobTracked(new JobMonitoredEventArgs(jobId, false));
        }

        private void StopTrackingJob(Guid workerId, Guid jobId)
        {
            lock (this.runningJobs)
            {
                this.runningJobs[workerId].RunningJobs.Remove(jobId);
            }

            this.OnJobNotTracked(new JobMonitoredEventArgs(jobId, false));
        }


        /// <summary>
        /// Stops monitoring running jobs.
        /// </summary>
        public void Shutdown()
        {
            this.shutdown.Set();
            // Waits only for the polling thread. In the multithreaded model, each task also checks
            // the shutdown event before it starts work.
            this.tracker.Join();
        }

        private void MonitorMainMultiThreaded(object data)
        {
            log.Info("Job monitoring starting with multithreaded model");

            // Holds the ids of workers that still have a task running. It keeps at most one task
            // per worker at a time.
            HashSet<Guid> runningTasks = new HashSet<Guid>();
            // WaitOne returns true once shutdown is set, which ends the loop. Otherwise it returns
            // false after MonitorFrequency and another cycle runs.
            while (!this.shutdown.WaitOne(this.MonitorFrequency, false) )
            {
                Guid[] workers = GetWorkerProcesses();

                for (int i = 0; i < workers.Length; i++)
                {
                    var workerID = workers[i];

                    lock (runningTasks)
                    {
                        // Add returns false when last round's task for this worker is still
                        // running. That worker is skipped this round instead of being queried
                        // twice at once.
                        if (runningTasks.Add(workerID))
                        {
                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    if (!shutdown.WaitOne(0, false)) ProcessWorkerProcess(workerID);
                                }
                                finally
                                {
                                    // The id is removed in finally, so a task that throws does not
                                    // block its worker from being polled again.
                                    lock (runningTasks)
                                    {
                                        runningTasks.Remove(workerID);
                                    }
                                }

                                return;
                            });
                        }
                        else
                        {
                            log.DebugFormat("Worker Task with Guid {0} was not completed last round.", workerID);
                        }
                    }
                }
            }
        }

        private void MonitorMain(object data)
        {
            log.Info("Job monitoring starting");

            // Waits for the MonitorFrequency to elapse
            // Each loop iteration checks the status of updates
            while (!this.shutdown.WaitOne(this.MonitorFrequency, false))
            {
                Guid[] workers = GetWorkerProcesses();

                // The shutdown event is checked between workers, so Shutdown does not have to wait
                // for the rest of a long list.
                for (int i = 0; i < workers.Length && !this.shutdown.WaitOne(0, /* don't block */false); ++i)
                {
                    ProcessWorkerProcess(workers[i]);
                }
            }
        }

        /// <summary>
        /// Provided a stale view - not guaranteed to be up to date.
        /// </summary>
        private Guid[] GetWorkerProcesses()
        {
            Guid[] workers;

            // Keys are copied under the lock so that the caller can loop without holding it.
            // Workers added meanwhile are picked up on the next cycle.
            lock (this.runningJobs)
            {
                if (this.runningJobs.Count == 0)
                {
                    return new Guid[0];
                }

                workers = new Guid[this.runningJobs.Keys.Count];
                this.runningJobs.Keys.CopyTo(workers, 0);
            }

            return workers;
        }

        private void ProcessWorkerProcess(Guid workerId)
        {
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Getting job status from worker process {0}", workerId);
            }

            try
            {
                Guid[] jobsOnWorker = GetJobsOnWorker(workerId);
                // With no tracked jobs there is nothing to query. The worker is only checked for
                // being idle.
                if (jobsOnWorker.Length == 0)
                {
                    DetectIdleWorker(workerId);
                    return;
                }

                if (log.IsDebugEnabled)
                {
                    log.DebugFormat("querying {0} job results", jobsOnWorker.Length);
                }

                IWorkerProcess process = this.manager[workerId];

                JobResult[] jobResults = process.GetJobResult(jobsOnWorker);

                // For a complete streamed result, the data is copied from the worker into a stream
                // under the common application data folder. Its name is the job id plus a new
                // Guid, so repeated copies for one job get distinct names.
                foreach(JobResult jobResult in jobResults)
                {
                    if(jobResult.IsComplete && jobResult.IsResultStreamed)
                    {
                        using (ThresholdStream destStream = new ThresholdStream(this.thresholdStreamThreshold, Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "ValteMex\\JobEngine.v2\\ThresholdStreams\\WorkerMonitor"), jobResult.JobId.ToString() + "-" + Guid.NewGuid().ToString()))
                        {
                            using (Stream sourceStream = process.GetJobResultStream(jobResult.JobId))
                            {
                                StreamCopier.Copy(sourceStream, destStream);
                                sourceStream.Close();

                                // AddJobResult runs before destStream is disposed at the end of
                                // the using block, so the store has to consume the data during
                                // this call.
                                this.store.AddJobResult(jobResult.JobId, destStream);
                            }
                        }
                    }
                }


                List<Guid> jobsToCleanup = new List<Guid>();

                // Each jobResults[i] is paired with jobsOnWorker[i], so this relies on
                // GetJobResult returning results in the order of the requested ids.
                for (int i = 0; i < jobResults.Length; ++i)
                {
                    // The state is captured first because ProcessCancelingState may change a hung
                    // job's shared result to Canceled. Such a job then reads as complete, but
                    // since it was Canceling it is not cleaned up here.
                    var previousState = jobResults[i].State;
                    ProcessJobResult(workerId, jobsOnWorker[i], jobResults[i]);

                    // Don't cleanup cancelling jobs since they could still get a state change. There will be lazy cleanup.
                    if (jobResults[i].IsComplete && previousState != JobState.Canceling)
                    {
                        jobsToCleanup.Add(jobsOnWorker[i]);
                    }
                }
                if (jobsToCleanup.Count > 0)
                {
                    process.CleanupJobResults(jobsToCleanup.ToArray());
                }

                // The flag is recorded so that DetectIdleWorker will drop the worker once its
                // running list is empty.
                if (process.IsTerminationRequested())
                {
                    lock (this.runningJobs)
                    {
                        this.runningJobs[workerId].TerminationRequested = true;
                    }

                    this.OnTerminateWorkerRequestDetected(new WorkerHungEventArgs(workerId));
                }
            }
            catch (JobEngineCommunicationException exception)
            {
                log.Error("Communication error with the worker process", exception);
                // Both communication failures take the same path: the worker's entry is removed
                // and all its tracked jobs are reported lost.
                HandleUnavailableWorkerProcess(workerId);
            }
            catch (WorkerNotAvailableException exception)
            {
                log.Error("Attempt to process jobs on errored worker process failed", exception);
                HandleUnavailableWorkerProcess(workerId);
            }
        }
        
        /// <summary>
        /// Fires the IdleWorkerDetected event if all conditions are met. Only uses worker-provided information to determine idle. 
        /// If we have no information about jobs, then there is no reason to call, because no idle time can be calculated.
        /// </summary>
        private void DetectIdleWorker(Guid workerId)
        {
            bool raiseEvent = false;

            lock (this.runningJobs)
            {
                IWorkerProcess worker = this.manager[workerId];
                // When the manager has no process for the id, the idle time stays zero. Only hung
                // jobs or a termination request can then make the worker count as idle.
                TimeSpan idleTime = new TimeSpan();
                if (worker != null)
                {
                    idleTime = DateTime.UtcNow - worker.LastReceivedJob;
                }

                // A worker is dropped only when it has no running jobs and one of the following is
                // true: it has hung jobs, it has asked to terminate, or it has been idle past
                // IdleWorkerTimeout. For example, a worker added but never given a job is removed
                // once its last received job is older than that timeout.
                if (this.runningJobs[workerId].RunningJobs.Count == 0 &&
                        (this.runningJobs[workerId].HungJobs.Count > 0 ||
                            this.runningJobs[workerId].TerminationRequested ||
                            idleTime > JobEngineSettings.GetSection().IdleWorkerTimeout))
                {
                    this.runningJobs.Remove(workerId);
                    raiseEvent = true;
                }
            }

            if (raiseEvent)
            {
                this.OnIdleWorkerDetected(new WorkerHungEventArgs(workerId));
            }
        }

        private Guid[] GetJobsOnWorker(Guid workerId)
        {
            Guid[] jobsOnWorker;
            lock (this.runningJobs)
            {
                if (this.runningJobs[workerId].RunningJobs.Count == 0)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.DebugFormat("No job running on worker {0}", workerId);
                    }

                    // Returns a copy rather than the list itself, so jobs can be processed while
                    // other threads change the list.
                    return new Guid[0];
                }

                jobsOnWorker = new Guid[this.runningJobs[workerId].RunningJobs.Count];
                this.runningJobs[workerId].RunningJobs.CopyTo(jobsOnWorker);
            }

            return jobsOnWorker;
        }

        private void ProcessJobResult(Guid workerId, Guid jobId, JobResult jobResult)
        {
            ActiveJobSnapshot activeJob = this.journal.FindJob(jobId);
            // The snapshot keeps the same JobResult object. A state change made later through the
            // snapshot is therefore also seen through jobResults.
            activeJob.LatestJobResult = jobResult;

            switch (activeJob.LatestJobResult.State)
            {
                case JobState.Canceling:
                    ProcessCancelingState(workerId, jobId, activeJob);
                    break;

                case JobState.Complete:
                case JobState.Failed:
                case JobState.Canceled:
                    ProcessTerminalState(workerId, jobId, activeJob);
                    break;

                case JobState.Running:
                    // Running results raise a progress event only when they carry progress. Other
                    // states not listed here do nothing.
                    if (jobResult.ResultContent == ResultContent.Progress && jobResult.Progress != null)
                    {
                        this.OnJobProgress(new JobProgressEventArgs(jobId, jobResult.Progress));
                    }
                    break;
            }
        }

        /// <summary>
        /// Transitions cancel jobs to hung jobs if they do not move from cancel before the timeout.
        /// </summary>
        private void ProcessCancelingState(Guid workerId, Guid jobExecutionId, ActiveJobSnapshot activeJob)
        {
            bool howlerEvent = false;
            bool transitionHungState = false;
            lock (this.runningJobs)
            {
                WorkerInfo worker = this.runningJobs[workerId];
                KeyValuePair<Guid, DateTime> cancelPair =
                    this.runningJobs[workerId].CancelingJobs.Find(
                        delegate(KeyValuePair<Guid, DateTime> pair)
                        {
                            return pair.Key == jobExecutionId;
                        });

                // When the job is not in the list, Find returns a default pair whose key is
                // Guid.Empty. That marks the first time this job is seen canceling, and the
                // current time is recorded.
                if (cancelPair.Key == Guid.Empty)
                {
                    this.runningJobs[workerId].CancelingJobs.Add(new KeyValuePair<Guid, DateTime>(jobExecutionId, DateTime.UtcNow));
                }
                else if (cancelPair.Value < DateTime.UtcNow - this.jobHungTimeout)
                {
                    worker.RunningJobs.Remove(jobExecutionId);
                    worker.HungJobs.Add(jobExecutionId);
                    if (worker.HungJobs.Count == this.maxHangJobs)
                    {
                        if (worker.HangNotified == false)
                        {
                            howlerEvent = true;
                            worker.HangNotified = true;
                        }
                    }

                    // A hung job is reported as Canceled and then finished through the terminal
                    // path. It is also removed from RunningJobs here, so the later StopTrackingJob
                    // finds nothing to remove.
                    activeJob.LatestJobResult.State = JobState.Canceled;
                    transitionHungState = true;

                }
            }
            if (howlerEvent)
            {
                this.OnHungWorkerDetected(new WorkerHungEventArgs(workerId));
            }

            if (transitionHungState)
            {
                this.ProcessTerminalState(workerId, jobExecutionId, activeJob);
            }
        }

        private void ProcessTerminalState(Guid workerId, Guid jobExecutionId, ActiveJobSnapshot activeJob)
        {
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Detected job {0} {1}", activeJob.JobId, activeJob.LatestJobResult.State);
            }

            // Tracking stops before JobComplete is raised, so handlers of that event see the job
            // as no longer tracked.
            this.StopTrackingJob(workerId, activeJob.JobId);

            this.OnJobComplete(new JobCompleteEventArgs(activeJob.LatestJobResult));
        }

        private void HandleUnavailableWorkerProcess(Guid workerId)
        {
            List<Guid> jobsOnWorker;
            lock (this.runningJobs)
            {
                // The worker's own list is taken and its entry removed in one locked step. Later
                // cycles no longer see the worker, and every job still listed is reported lost.
                jobsOnWorker = this.runningJobs[workerId].RunningJobs;
                this.runningJobs.Remove(workerId);
            }

            this.OnJobLost(new JobLostEventArgs(jobsOnWorker.ToArray()));
        }

        #region Event Handling
        /// <summary>
        /// Raised from the polling thread or a pool task for running jobs that report progress.
        /// </summary>
        public event EventHandler<JobProgressEventArgs> JobProgress;

        private void OnJobProgress(JobProgressEventArgs e)
        {
            if (this.JobProgress != null)
            {
                this.JobProgress(this, e);
            }
        }

        /// <summary>
        /// Carries the ids of every job that was still tracked on a worker that stopped responding.
        /// </summary>
        public event EventHandler<JobLostEventArgs> JobLost;

        private void OnJobLost(JobLostEventArgs e)
        {
            if (this.JobLost != null)
            {
                this.JobLost(this, e);
            }
        }
        public event EventHandler<JobMonitoredEventArgs> JobTracked;

        private void OnJobTracked(JobMonitoredEventArgs e)
        {
            if (this.JobTracked != null)
            {
                this.JobTracked(this, e);
            }
        }
        public event EventHandler<JobMonitoredEventArgs> JobNotTracked;

        private void OnJobNotTracked(JobMonitoredEventArgs e)
        {
            if (this.JobNotTracked != null)
            {
                this.JobNotTracked(this, e);
            }
        }

        public event EventHandler<JobCompleteEventArgs> JobComplete;

        private void OnJobComplete(JobCompleteEventArgs e)
        {
            if (this.JobComplete != null)
            {
                this.JobComplete(this, e);
            }
        }

        /// <summary>
        /// Raised once per worker, when its hung-job count reaches maxHangJobs.
        /// </summary>
        public event EventHandler<WorkerHungEventArgs> HungWorkerDetected;

        private void OnHungWorkerDetected(WorkerHungEventArgs e)
        {
            if (this.HungWorkerDetected != null)
            {
                this.HungWorkerDetected(this, e);
            }
        }

        public event EventHandler<WorkerHungEventArgs> IdleWorkerDetected;

        private void OnIdleWorkerDetected(WorkerHungEventArgs e)
        {
            if (this.IdleWorkerDetected != null)
            {
                this.IdleWorkerDetected(this, e);
            }
        }
        
        /// <summary>
        /// Raised on each poll in which the worker reports that it wants to terminate, not just the
        /// first one.
        /// </summary>
        public event EventHandler<WorkerHungEventArgs> TerminateWorkerRequestDetected;

        private void OnTerminateWorkerRequestDetected(WorkerHungEventArgs e)
        {
            if (this.TerminateWorkerRequestDetected != null)
            {
                this.TerminateWorkerRequestDetected(this, e);
            }
        }

        private void OnWorkerProcessAdded(Object sender, WorkerChangedEventArgs e)
        {
            lock (this.runningJobs)
            {
                // An existing entry is kept as it is, so jobs already tracked before this event
                // are not lost.
                if (!this.runningJobs.ContainsKey(e.WorkerId))
                {
                    this.runningJobs[e.WorkerId] = new WorkerInfo();
                }
            }
        }
        #endregion
    }
}
