/*
 * Runs the local scheduler. The constructor builds a Scheduler over the job store, engine, result
 * dispatcher and throttle cache, links the dispatch filters into a chain and subscribes to events
 * of the scheduler, the dispatcher and the scale factor calculator. Start comes after construction
 * and launches the dispatcher, a dedicated scheduler thread and periodic cleanups; Shutdown sets
 * the shared event and waits for both. Public job changes go to the store first, then to the
 * throttle calculator, which recalculates after every change. Results and progress go to the
 * results processor when it can take them, otherwise to the notification address through a WCF
 * proxy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using NCrontab;
using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.Diagnostics;
using ValteMex.JobEngine.Engine;
using ValteMex.JobEngine.JobStates;
using ValteMex.JobEngine.Throttling;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Scheduling
{
    /// <summary>
    /// The local scheduler: keeps the scheduled jobs in the store, runs them through the engine
    /// when they are due and sends their results to each job's notification address, or to the
    /// results processor when one is given.
    /// </summary>
    internal class JobScheduler : IJobSchedulerEngine
    {
        private static readonly Log log = new Log();

        private readonly ScheduledJobStore store;
        private readonly IJobEngine engine;
        private readonly ICredentialHandler credentialHandler;
        private readonly IResultDispatcher resultDispatcher;
        private readonly VolatileResultStore resultStore;
        /// <summary>
        /// Passed to the scheduler loop; Shutdown sets it and then joins the scheduler thread. The
        /// event comes from the caller and is not disposed here.
        /// </summary>
        private readonly ManualResetEvent shutdownEvent;
        private readonly IThrottleScaleFactorCalculator scaleFactorCalculator;
        private readonly IThrottleGroupCache throttleGroupCache;
        private readonly IJobStateManager jobStateManager;
        /// <summary>
        /// May be null: the constructor does not check it, and both uses test for null before
        /// falling back to notifying the address directly.
        /// </summary>
        private readonly IJobResultsProcessor resultsProcessor;
        private readonly Scheduler scheduler;
        private readonly JobSchedulerPerformanceCounters performanceCounters = new JobSchedulerPerformanceCounters();
        /// <summary>
        /// Guarded by locking the dictionary itself; the ExecutionEngineInfo values are shared
        /// objects, so changing Enabled on one changes the stored entry.
        /// </summary>
        private readonly Dictionary<Uri, ExecutionEngineInfo> executionEngines = new Dictionary<Uri, ExecutionEngineInfo>();
        /// <summary>
        /// Keyed by the element's id attribute and guarded by locking the dictionary; the default
        /// string comparer makes ids case-sensitive.
        /// </summary>
        private readonly Dictionary<string, XmlElement> policies = new Dictionary<string, XmlElement>();
        /// <summary>
        /// Starts with empty factors and zero weights, and UpdateThrottlingData rejects null, so
        /// GetThrottlingData never returns null.
        /// </summary>
        private ThrottleData throttleData = new ThrottleData(new Dictionary<string, double>(), 0.0, 0.0);
        /// <summary>
        /// Null until Start runs; Shutdown checks for that, so it also works on a scheduler that
        /// was never started.
        /// </summary>
        private Thread schedulerThread;

        /// <summary>
        /// Raised by OnThrottleCalculationComplete only after the new data has been applied to the
        /// cache and the throttleData field.
        /// </summary>
        public event EventHandler<ThrottleDataCalculationEventArgs> ThrottleDataCalculationComplete;

        public JobScheduler(ScheduledJobStore store, IJobEngine engine, DispatchingFilterBase[] dispatchFilters,
            ICredentialHandler credentialHandler, IResultDispatcher resultDispatcher, VolatileResultStore resultStore,
            ManualResetEvent shutdownEvent, IThrottleScaleFactorCalculator scaleFactorCalculator, IThrottleGroupCache throttleGroupCache,
            IJobStateManager jobStateManager, IJobResultsProcessor resultsProcessor)
        {
            // resultsProcessor is the only dependency left unchecked, as it is optional.
            if (store == null) throw new ArgumentNullException("store");
            if (engine == null) throw new ArgumentNullException("engine");
            if (dispatchFilters == null) throw new ArgumentNullException("dispatchFilters");
            if (credentialHandler == null) throw new ArgumentNullException("credentialHandler");
            if (resultDispatcher == null) throw new ArgumentNullException("resultDispatcher");
            if (resultStore == null) throw new ArgumentNullException("resultStore");
            if (shutdownEvent == null) throw new ArgumentNullException("shutdownEvent");
            if (scaleFactorCalculator == null) throw new ArgumentNullException("scaleFactorCalculator");
            if (throttleGroupCache == null) throw new ArgumentNullException("throttleGroupCache");
            if (jobStateManager == null) throw new ArgumentNullException("jobStateManager");

            this.store = store;
            this.engine = engine;
            this.credentialHandler = credentialHandler;
            this.resultDispatcher = resultDispatcher;
            this.resultStore = resultStore;
            this.shutdownEvent = shutdownEvent;
            this.scaleFactorCalculator = scaleFactorCalculator;
            this.throttleGroupCache = throttleGroupCache;
            this.jobStateManager = jobStateManager;
            this.resultsProcessor = resultsProcessor;

            // The Scheduler shares the store, engine, dispatcher and throttle cache with this
            // class, so changes made here are seen by the scheduler loop.
            scheduler = new Scheduler(store, engine, resultDispatcher, throttleGroupCache);
            // The filters form a chain; the scheduler asks the first one.
            for (int i = 0; i + 1 < dispatchFilters.Length; i++)
            {
                // Example: with filters A, B, C this sets A.Next = B and B.Next = C; C keeps the
                // Next it had.
                dispatchFilters[i].Next = dispatchFilters[i + 1];
            }
            // With an empty array no DispatchingFilter is set on the scheduler.
            if (dispatchFilters.Length > 0)
            {
                scheduler.DispatchingFilter = dispatchFilters[0];
            }

            // Handlers are attached before Start creates the scheduler thread, so they are in
            // place for that thread's first events.
            scheduler.ScheduledJobChanged += OnScheduledJobChanged;
            scheduler.ScheduledJobProgress += OnScheduledJobProgress;
            scheduler.ScheduledJobExecutionDelay += OnScheduledJobExecutionDelay;
            resultDispatcher.ScheduledJobFinished += OnScheduledJobFinished;
            // Each finished calculation comes back through OnThrottleCalculationComplete, which
            // pushes it into the throttle cache.
            scaleFactorCalculator.CalculationComplete += OnThrottleCalculationComplete;
        }

        public ICredentialHandler CredentialHandler
        {
            get { return credentialHandler; }
        }

        public string Name
        {
            get { return Environment.MachineName; }
        }

        public IThrottleScaleFactorCalculator ThrottleScaleFactorCalculator
        {
            get { return scaleFactorCalculator; }
        }

        public void Start()
        {
            // The dispatcher starts before the scheduler thread, so results of the first jobs find
            // a running consumer.
            resultDispatcher.Start();

            // The loop runs on its own thread named "Scheduler"; Shutdown sets shutdownEvent and
            // joins this thread.
            schedulerThread = new Thread(() => scheduler.Schedule(shutdownEvent)) { Name = "Scheduler" };
            schedulerThread.Start();

            var operationManager = Singleton<ScheduledOperationManager>.Instance;
            // OldResultsThreshold is a number of minutes turned into a TimeSpan here, so 60 gives
            // one hour; the two other settings are already TimeSpans.
            operationManager.Add("DeleteOldResults", resultDispatcher.DeleteOldResults, TimeSpan.FromMinutes(JobSchedulerSettings.GetSection().OldResultsThreshold));
            operationManager.Add("DeleteOldJobStates", DeleteOldJobStates, JobSchedulerSettings.GetSection().DeleteOldJobStatesInterval);
            // Journal cleanup is registered only while journaling is enabled;
            // JournalEntryRetention is also the age cutoff in DeleteOldJournalEntries.
            if (JobSchedulerSettings.GetSection().JournalingEnabled)
            {
                operationManager.Add("DeleteOldJournalEntries", DeleteOldJournalEntries, JobSchedulerSettings.GetSection().JournalEntryRetention);
            }

            // An initial calculation makes the throttle data reflect the stored jobs before any
            // job is added or removed.
            scaleFactorCalculator.CalculateScalingFactors();
        }

        public void Shutdown()
        {
            // The scheduler thread must stop before the dispatcher is joined, and the engine shuts
            // down last, once nothing else can hand it work.
            shutdownEvent.Set();
            if (schedulerThread != null)
            {
                schedulerThread.Join();
            }
            resultDispatcher.Join();
            engine.Shutdown();
        }

        #region IJobScheduler

        public Guid AddJob(ScheduledJob jobConfiguration)
        {
            // Validation throws before an id is created or the store is touched.
            ValidateJob(jobConfiguration);

            Guid jobId = ScheduledJobIdentifier.NewScheduledJobId();
            try
            {
                // An ArgumentException from the store becomes InvalidScheduledJobException, so
                // callers see one exception type for a bad job.
                store.AddJob(jobId, jobConfiguration);
            }
            catch (ArgumentException ex)
            {
                throw new InvalidScheduledJobException(ex.Message, ex);
            }

            // The calculator learns of the job only after the store accepted it, then recalculates
            // at once.
            scaleFactorCalculator.AddJob(ThrottleJobDescription.FromScheduledJob(jobId, jobConfiguration));
            scaleFactorCalculator.CalculateScalingFactors();
            log.InfoFormat("Scheduled job {0} added, type {1}", jobId, jobConfiguration.Job.TypeName);
            return jobId;
        }

        public void RemoveJob(Guid jobId)
        {
            // The store's return value decides existence; for an unknown id neither job states nor
            // throttling are touched.
            if (!store.RemoveJob(jobId))
            {
                throw new JobNotFoundException(jobId);
            }

            // Job state is cleared before the job leaves the throttle calculation.
            jobStateManager.Clear(jobId);
            scaleFactorCalculator.RemoveJob(jobId);
            scaleFactorCalculator.CalculateScalingFactors();
        }

        public void RemoveJobs(Guid[] jobIds)
        {
            if (jobIds == null) throw new ArgumentNullException("jobIds");

            // Unlike RemoveJob, no id is checked here; states are cleared and throttling updated
            // for every id given.
            store.RemoveJobs(jobIds);
            Array.ForEach(jobIds, jobStateManager.Clear);
            scaleFactorCalculator.RemoveJobs(jobIds);
            scaleFactorCalculator.CalculateScalingFactors();
        }

        public void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately)
        {
            ValidateJob(job);
            // Throws JobNotFoundException for an unknown job before the store is changed.
            store.FindJobByJobId(jobId);
            try
            {
                // executeImmediately is handed to the store; an ArgumentException from it is
                // rewrapped as in AddJob.
                store.UpdateJob(jobId, job, executeImmediately);
            }
            catch (ArgumentException ex)
            {
                throw new InvalidScheduledJobException(ex.Message, ex);
            }

            // The calculator's description of the job is replaced by one built from the new
            // configuration.
            scaleFactorCalculator.UpdateJob(ThrottleJobDescription.FromScheduledJob(jobId, job));
            scaleFactorCalculator.CalculateScalingFactors();
        }

        public void Clear(string productNamespace)
        {
            // Job states are not cleared here; the periodic DeleteOldJobStates removes states
            // whose job the store no longer finds.
            store.RemoveJobs(productNamespace);
            scaleFactorCalculator.ClearJobs(productNamespace);
            scaleFactorCalculator.CalculateScalingFactors();
        }

        public string GetPublicKey()
        {
            return credentialHandler.GetPublicKey();
        }

        /// <summary>
        /// Jobs waiting in the queue and jobs running now.
        /// </summary>
        public ScheduledJobInfo[] EnumerateScheduledJobs()
        {
            // Waiting jobs come first, then running ones, in one new array.
            return store.EnumerateScheduledJobs().Concat(store.EnumerateRunningScheduledJobs()).ToArray();
        }

        public void AddExecutionEngine(Uri executionEngineUri, bool enabled)
        {
            if (executionEngineUri == null) throw new ArgumentNullException("executionEngineUri");
            lock (executionEngines)
            {
                // The indexer replaces the entry and its enabled flag for a known URI instead of
                // throwing.
                executionEngines[executionEngineUri] = new ExecutionEngineInfo(executionEngineUri, enabled);
            }
        }

        public void RemoveExecutionEngine(Uri executionEngineUri)
        {
            if (executionEngineUri == null) throw new ArgumentNullException("executionEngineUri");
            lock (executionEngines)
            {
                // Removing an unknown URI does nothing, whereas Suspend and Resume throw
                // ArgumentException for it.
                executionEngines.Remove(executionEngineUri);
            }
        }

        public IList<ExecutionEngineInfo> EnumerateExecutionEngines()
        {
            lock (executionEngines)
            {
                // A copy of the values, so callers can enumerate without holding the lock.
                return executionEngines.Values.ToList();
            }
        }

        public void SuspendExecutionEngine(Uri executionEngineUri)
        {
            // Sets Enabled on the stored entry itself; an unknown URI throws ArgumentException
            // from FindExecutionEngine.
            FindExecutionEngine(executionEngineUri).Enabled = false;
        }

        public void ResumeExecutionEngine(Uri executionEngineUri)
        {
            FindExecutionEngine(executionEngineUri).Enabled = true;
        }

        public bool ExecutionEngineExists(Uri executionEngineUri)
        {
            if (executionEngineUri == null) throw new ArgumentNullException("executionEngineUri");
            lock (executionEngines)
            {
                return executionEngines.ContainsKey(executionEngineUri);
            }
        }

        /// <summary>
        /// A policy is keyed by the "id" attribute of its element.
        /// </summary>
        public void AddPolicy(XmlElement policy)
        {
            // The id is read before the lock is taken, so a null or id-less element fails without
            // touching the dictionary; a duplicate id is refused, not replaced.
            string policyId = GetPolicyId(policy);
            lock (policies)
            {
                if (policies.ContainsKey(policyId))
                    throw new ArgumentException(string.Format("Policy {0} already exists.", policyId), "policy");
                policies.Add(policyId, policy);
            }
        }

        public void RemovePolicy(string policyId)
        {
            lock (policies)
            {
                // Remove returns false for an unknown id, which becomes an ArgumentException.
                if (!policies.Remove(policyId))
                    throw new ArgumentException(string.Format("Policy {0} not found.", policyId), "policyId");
            }
        }

        public void UpdatePolicy(XmlElement policy)
        {
            string policyId = GetPolicyId(policy);
            lock (policies)
            {
                if (!policies.ContainsKey(policyId))
                    throw new ArgumentException(string.Format("Policy {0} not found.", policyId), "policy");
                // Only existing ids can be updated, and the element is replaced whole.
                policies[policyId] = policy;
            }
        }

        public IList<XmlElement> EnumeratePolicies()
        {
            lock (policies)
            {
                return policies.Values.ToList();
            }
        }

        public bool PolicyExists(string policyId)
        {
            lock (policies)
            {
                return policies.ContainsKey(policyId);
            }
        }

        public Stream GetJobResultStream(Guid jobId, string streamName)
        {
            return resultDispatcher.GetJobResultStream(jobId, streamName);
        }

        public void DeleteJobResult(Guid jobId)
        {
            resultDispatcher.DeleteJobResult(jobId);
        }

        /// <summary>
        /// Cancels the running execution of the scheduled job; the job stays scheduled.
        /// </summary>
        public void CancelJob(Guid jobId)
        {
            // Called for its exception: an unknown id throws JobNotFoundException before the
            // scheduler is asked to cancel.
            store.FindJobByJobId(jobId);
            scheduler.CancelJob(jobId);
        }

        #endregion

        #region IJobSchedulerInternal

        /// <summary>
        /// All named streams of a job execution's result, as they are stored.
        /// </summary>
        public Stream GetJobResultStream(Guid jobId)
        {
            // Reads the single file the volatile result store keeps for the job; FileShare.Delete
            // lets that file be deleted while a reader still has it open. The caller owns and must
            // dispose the stream.
            string path = resultStore.GetJobResultStreamFileName(jobId);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Job result stream not found", path);
            }
            return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete);
        }

        public void SetJobResultStream(Guid jobId, Stream stream)
        {
            resultStore.AddJobResultStreamData(jobId, stream);
        }

        /// <summary>
        /// A result of a job that ran on a remote engine goes out like a local one. The stream
        /// data of a streamed result stays with the remote engine until it is asked for.
        /// </summary>
        public void AddRemoteResult(Uri notificationAddress, FinishedJobInfo finishedJobInfo, TimeSpan resultTTL)
        {
            if (notificationAddress == null) throw new ArgumentNullException("notificationAddress");
            if (finishedJobInfo == null) throw new ArgumentNullException("finishedJobInfo");

            // A ScheduledJob built only to carry the notification address, the result time to live
            // and the finished state; its frequency is zero.
            var job = new ScheduledJob(new JobDescription { ResultTTL = resultTTL }, TimeSpan.Zero, notificationAddress.ToString(), finishedJobInfo.State);
            var jobInfo = new ScheduledJobInfo(finishedJobInfo.ScheduledJobId, job, finishedJobInfo.ExecutionTime, DateTime.MinValue, 0);
            // Stream.Null marks a streamed result without carrying its data; a result that is not
            // streamed passes null.
            resultDispatcher.AddResult(jobInfo, finishedJobInfo.Result, finishedJobInfo.Result.IsResultStreamed ? Stream.Null : null);
        }

        public void ProcessJobProgress(Uri notificationUri, Guid jobId, string state, string progress)
        {
            if (notificationUri == null) throw new ArgumentNullException("notificationUri");

            // When the processor can take results, the notification address is not contacted at
            // all.
            if (resultsProcessor != null && resultsProcessor.CanProcessResults)
            {
                resultsProcessor.ProcessProgress(notificationUri, jobId, state, progress);
                return;
            }

            try
            {
                // A new proxy per report, disposed at once; only ResultNotificationException is
                // caught, so a failed report is logged and dropped, and other exceptions reach the
                // caller.
                using (var events = new JobSchedulerEventsProxy(notificationUri, new WCFChannelFactory<IJobSchedulerEvents>()))
                {
                    events.OnJobProgress(new[] { new JobProgress(jobId, state, progress) });
                }
            }
            catch (ResultNotificationException ex)
            {
                log.Warn(string.Format("Progress of job {0} could not be sent to {1}", jobId, notificationUri), ex);
            }
        }

        public void UpdateThrottlingData(ThrottleData data)
        {
            if (data == null) throw new ArgumentNullException("data");

            // The cache gets the three values one by one, then the whole object is kept for
            // GetThrottlingData.
            throttleGroupCache.SetScalingFactors(data.ScalingFactors);
            throttleGroupCache.SetTotalJobWeight(data.TotalJobWeight);
            throttleGroupCache.SetTotalJobWeightRaw(data.TotalJobWeightRaw);
            throttleData = data;
        }

        public ThrottleData GetThrottlingData()
        {
            return throttleData;
        }

        #endregion

        /// <summary>
        /// A job the store or a worker could not run is refused as an invalid scheduled job; a job
        /// whose plug-in is not installed as a missing plug-in.
        /// </summary>
        private void ValidateJob(ScheduledJob job)
        {
            if (job == null)
                throw new InvalidScheduledJobException("No scheduled job was given.");
            if (job.Job == null || string.IsNullOrEmpty(job.Job.TypeName))
                throw new InvalidScheduledJobException("The scheduled job has no job type.");

            Uri notificationUri;
            if (!Uri.TryCreate(job.NotificationAddress, UriKind.Absolute, out notificationUri))
                throw new InvalidScheduledJobException(string.Format("The notification address '{0}' is not an absolute URI.", job.NotificationAddress));
            if (job.Frequency < TimeSpan.Zero)
                throw new InvalidScheduledJobException("The job frequency is negative.");
            // An End of DateTime.MinValue means no end, so the start-after-end check is skipped
            // for it.
            if (job.End != DateTime.MinValue && job.Start > job.End)
                throw new InvalidScheduledJobException("The job schedule ends before it starts.");
            // Only cron-scheduled jobs have their expression parsed; NCrontab's TryParse returns
            // null for bad syntax.
            if (job.ScheduleMethod() == JobScheduleMethod.CronExpression && CrontabSchedule.TryParse(job.CronExpression) == null)
                throw new InvalidScheduledJobException(string.Format("The cron expression '{0}' is not valid.", job.CronExpression));

            string assemblyName;
            try
            {
                assemblyName = TypeNameUtil.GetAssemblyName(job.Job.TypeName);
            }
            catch (ArgumentException ex)
            {
                throw new InvalidScheduledJobException(ex.Message, ex);
            }

            // Plug-in names are compared to the assembly name ignoring case, so 'MyJobs' matches
            // 'myjobs'; a job whose assembly is not installed is refused before it is stored.
            if (!engine.GetInstalledPlugins().Any(n => string.Equals(n.Name, assemblyName, StringComparison.OrdinalIgnoreCase)))
                throw new MissingPluginException(assemblyName);
        }

        private ExecutionEngineInfo FindExecutionEngine(Uri executionEngineUri)
        {
            if (executionEngineUri == null) throw new ArgumentNullException("executionEngineUri");
            lock (executionEngines)
            {
                ExecutionEngineInfo info;
                if (!executionEngines.TryGetValue(executionEngineUri, out info))
                    throw new ArgumentException(string.Format("Execution engine {0} not found.", executionEngineUri), "executionEngineUri");
                return info;
            }
        }

        private static string GetPolicyId(XmlElement policy)
        {
            if (policy == null) throw new ArgumentNullException("policy");
            // GetAttribute gives an empty result for a missing attribute, so missing and blank ids
            // are refused alike.
            string policyId = policy.GetAttribute("id");
            if (string.IsNullOrEmpty(policyId))
                throw new ArgumentException("The policy has no id.", "policy");
            return policyId;
        }

        private void OnScheduledJobFinished(object sender, ScheduledJobFinishedEventArgs e)
        {
            // KeepJobResults is the inverse of what ProcessResults returns, so a failed processing
            // keeps the results.
            if (resultsProcessor != null && resultsProcessor.CanProcessResults)
            {
                e.KeepJobResults = !resultsProcessor.ProcessResults(e.NotificationUri, e.FinishedJobs, store);
                return;
            }

            try
            {
                // One proxy per batch for one address; on success the whole batch is counted at
                // once.
                using (var events = new JobSchedulerEventsProxy(e.NotificationUri, new WCFChannelFactory<IJobSchedulerEvents>()))
                {
                    events.OnJobFinished(e.FinishedJobs);
                }
                performanceCounters.ResultNotifiedSuccess(e.FinishedJobs.Length);
            }
            catch (ResultNotificationException ex)
            {
                // Kept results are offered again until their time to live runs out.
                log.Warn(string.Format("Results of {0} jobs could not be sent to {1}", e.FinishedJobs.Length, e.NotificationUri), ex);
                performanceCounters.ResultNotifiedError(e.FinishedJobs.Length);
                e.KeepJobResults = true;
            }
        }

        private void OnScheduledJobChanged(object sender, ScheduledJobChangeEventArgs e)
        {
            // Any action other than Started counts as a finished job.
            if (e.Action == JournalAction.Started)
                performanceCounters.JobSubmitted();
            else
                performanceCounters.JobFinished();

            if (JobSchedulerSettings.GetSection().JournalingEnabled)
            {
                // The entry records the account the process runs under, with a UTC timestamp.
                new ScheduledJobJournalDal().AddJournalEntry(e.ScheduledJobId, DateTime.UtcNow, e.Action, Environment.UserName);
            }
        }

        private void OnScheduledJobProgress(object sender, ScheduledJobProgressEventArgs e)
        {
            ProcessJobProgress(e.NotificationUri, e.ScheduledJobId, e.State, e.Progress);
        }

        private void OnScheduledJobExecutionDelay(object sender, ScheduledJobExecutionDelayEventArgs e)
        {
            // The same average, in milliseconds, goes to the counter and to the calculator's
            // polling step.
            performanceCounters.AverageExecutionDelay(e.AverageDelay);
            scaleFactorCalculator.CalculatePollingCompletion(e.AverageDelay);
        }

        private void OnThrottleCalculationComplete(object sender, ThrottleDataCalculationEventArgs e)
        {
            // Data is applied before subscribers are told, so they read the new values; the
            // null-conditional call skips raising when nobody subscribed.
            UpdateThrottlingData(e.Data);
            ThrottleDataCalculationComplete?.Invoke(this, e);
        }

        private void DeleteOldJobStates()
        {
            // The callback returns true while the store still finds the job and false on
            // JobNotFoundException, marking the state as an orphan.
            jobStateManager.RemoveAllOrphanStates(jobId =>
            {
                try
                {
                    store.FindJobByJobId(jobId);
                    return true;
                }
                catch (JobNotFoundException)
                {
                    return false;
                }
            });
        }

        private void DeleteOldJournalEntries()
        {
            // Example: a 30-day retention deletes entries stamped before now minus 30 days, in UTC
            // like the entries written by OnScheduledJobChanged.
            new ScheduledJobJournalDal().DeleteJournalEntries(DateTime.UtcNow - JobSchedulerSettings.GetSection().JournalEntryRetention);
        }
    }
}
