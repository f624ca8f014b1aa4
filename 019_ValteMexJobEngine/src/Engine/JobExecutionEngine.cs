/*
 * Accepts jobs, records each one in the active-jobs journal and queues it on a thread pool whose
 * work items pass it to the dispatcher. Each plugin assembly gets its own work-items group, so
 * that assembly's concurrent dispatches are capped. The constructor subscribes to the worker
 * process manager, the monitor, the dispatcher and the plugin store. Most handlers only update
 * performance counters, while lost jobs are queued again, and hung, idle or terminate-requested
 * workers and removed plugins lead to worker isolation or shutdown. A recurring scheduled
 * operation deletes old worker log files, and Shutdown stops that scheduler, then the pool, the
 * monitor and the manager.
 */
namespace ValteMex.JobEngine.Engine
{
    using System;
    using System.IO;
    using System.Collections.Generic;

    using ValteMex.JobEngine.Diagnostics;
    using ValteMex.JobEngine.IO;
    using ValteMex.JobEngine.Scheduling;

    using Amib.Threading;
    using ValteMex.Logging;
    using ValteMex.JobEngine.Configuration;

    internal class JobExecutionEngine : IJobExecutionEngine {
        private static readonly Log log = new Log();
       
        /// <summary>
        /// Holds every submitted job until CleanupJobResults removes it; result lookups,
        /// cancellation and the redispatch of lost jobs all find jobs here.
        /// </summary>
        private ActiveJobsJournal<ActiveJobSnapshot> journal;
        private IWorkerDispatcher dispatcher;
        private IWorkerMonitor monitor;
        private IWorkerProcessManager manager;
        private JobEnginePerformanceCounters performanceCounters;
        private IPluginStore pluginStore;
        private IResultStore resultStore;
        private readonly SmartThreadPool pool;
        /// <summary>
        /// Maps an assembly name taken from a job's type name to its work-items group; guarded by
        /// locking the dictionary itself in AddToDispatch.
        /// </summary>
        private readonly Dictionary<string, IWorkItemsGroup> poolGroups;
        /// <summary>
        /// A positive value is applied to the pool once in the constructor, -1 makes AddToDispatch
        /// grow the pool limit with each new group, and any other value leaves the pool's own
        /// default.
        /// </summary>
        private readonly int maxThreadCount;
        /// <summary>
        /// Concurrency given to every work-items group, so it bounds how many jobs of one assembly
        /// are being dispatched at a time.
        /// </summary>
        private readonly int maxGroupConcurrency;

        public JobExecutionEngine(IWorkerProcessManager manager,
            ActiveJobsJournal<ActiveJobSnapshot> journal, 
            IWorkerMonitor monitor,
            IWorkerDispatcher dispatcher,
            IPluginStore pluginStore,
            IResultStore resultStore) {
            if (manager == null)
                throw new ArgumentNullException("manager");
            if (journal == null)
                throw new ArgumentNullException("journal");
            if (monitor == null)
                throw new ArgumentNullException("monitor");
            if (dispatcher == null)
                throw new ArgumentNullException("dispatcher");
            if (pluginStore == null)
                throw new ArgumentNullException("pluginStore");
            if (resultStore == null)
                throw new ArgumentNullException("resultStore");

            performanceCounters = new JobEnginePerformanceCounters();

            this.journal = journal;
            this.pluginStore = pluginStore;
            this.resultStore = resultStore;
            // Only plugin removal is subscribed, and it isolates the workers that use that plugin
            // through OnPluginStoreContentChanged.
            this.pluginStore.PluginRemoved += OnPluginStoreContentChanged;

            this.manager = manager;
            this.manager.WorkerProcessAdded += OnWorkerProcessAdded;
            this.manager.WorkerProcessRemoved += OnWorkerProcessRemoved;

            this.monitor = monitor;
            this.monitor.JobLost += OnMonitorJobLost;
            this.monitor.JobTracked += OnJobTracked;
            this.monitor.JobNotTracked += OnJobNotTracked;
            this.monitor.JobComplete += OnJobComplete;
            this.monitor.HungWorkerDetected += OnWorkerHung;
            this.monitor.IdleWorkerDetected += OnIdleWorker;
            this.monitor.TerminateWorkerRequestDetected += OnTerminateWorkerRequest;

            this.dispatcher = dispatcher;
            dispatcher.DispatchError += OnDispatchError;

            // Runs the log cleanup every five minutes on the shared scheduled-operation manager;
            // Shutdown ends this scheduler first.
            Singleton<ScheduledOperationManager>.Instance.Add(
                "DeleteOldWorkerProcessLogs",
                DeleteOldWorkerProcessLogs,
                TimeSpan.FromMinutes(5)
            );
            Singleton<ScheduledOperationManager>.Instance.Begin();

            // SmartThreadPool keeps at least one worker thread alive; the configured maximum is
            // applied below.
            pool = new SmartThreadPool(new STPStartInfo() { MinWorkerThreads = 1 });
            poolGroups = new Dictionary<string, IWorkItemsGroup>();
            maxThreadCount = JobEngineSettings.GetSection().JobExecutionMaxThreadCount;
            maxGroupConcurrency = JobEngineSettings.GetSection().JobExecutionPluginConcurrency;
            if (maxThreadCount > 0)
                pool.MaxThreads = maxThreadCount;
        }
        
        /// <summary>
        /// The scheduler ends before the pool so no further log cleanups start, and the pool stops
        /// before the monitor and manager that its dispatches and event handlers use.
        /// </summary>
        public void Shutdown() {
            Singleton<ScheduledOperationManager>.Instance.End();

            pool.Shutdown();
            monitor.Shutdown();
            manager.Shutdown();
        }

        public void SubmitJob(Guid jobId, JobDescription jobConfiguration, JobExecutionInfo jobExecutionInfo) {
            if (jobConfiguration == null) {
                throw new ArgumentNullException("jobConfiguration");
            }

            // The job goes into the journal before it is queued so that GetJobResult, cancellation
            // and a later JobLost redispatch can already find it.
            ActiveJobSnapshot job = new ActiveJobSnapshot(jobId, jobConfiguration, jobExecutionInfo);
            journal.AddJob(job);
            AddToDispatch(job);

            performanceCounters.JobQueued();
        }

        public void CancelJob(Guid jobId) {
            ActiveJobSnapshot job = journal.FindJob(jobId);
            dispatcher.Cancel(job);
        }
        
        public JobResult[] GetJobResult(Guid[] jobIds) {
            if (jobIds == null)
                throw new ArgumentNullException("jobIds");
            
            // Results keep the order of jobIds, one slot per id; an id not in the journal, for
            // example one already cleaned up, yields JobResult.Unknown.
            JobResult[] results = new JobResult[jobIds.Length];
            for (int i = 0; i < jobIds.Length; i++) {
                ActiveJobSnapshot job;
                if (journal.TryFindJob(jobIds[i], out job)) {
                    results[i] = job.LatestJobResult;
                }
                else {
                    results[i] = JobResult.Unknown;
                }
            }

            return results;
        }
        
        public Stream GetJobResultStream(Guid jobId) {
            return resultStore.GetJobResultStream(jobId);
        }
        
        public void CleanupJobResults(Guid[] jobIds) {
            if (jobIds == null)
                throw new ArgumentNullException("jobIds");
            
            // remove jobs from journal first to prevent their dispatching
            journal.RemoveJobs(jobIds);

            // Only results the store actually holds are deleted, so ids without stored output are
            // skipped quietly.
            foreach (Guid id in jobIds) {
                if (resultStore.ContainsJobResult(id)) {
                    resultStore.DeleteJobResult(id);
                }
            }
        }
        
        public InstalledPlugin[] GetInstalledPlugins() {
            // construct InstalledPlugin array from plugin store content
            PluginInfo[] pluginInfos = pluginStore.GetPlugins();
            // Each plugin is reported by its assembly name only; other plugin details are not
            // copied.
            InstalledPlugin[] installedPlugins = Array.ConvertAll<PluginInfo, InstalledPlugin>(pluginInfos, delegate(PluginInfo plugin) {
                return new InstalledPlugin(plugin.AssemblyName);
            });

            return installedPlugins;
        }
        
        /// <summary>
        /// Throws on every call, because termination requests only concern a worker process.
        /// </summary>
        public bool IsTerminationRequested() {
            // this method exists mainly for worker process
            throw new InvalidOperationException("This method should never been called for a engine");
        }
        
        private void AddToDispatch(ActiveJobSnapshot activeJob) {
            // Jobs are grouped by the assembly part of their type name, so all jobs of one plugin
            // share one group.
            var assemblyName = TypeNameUtil.GetAssemblyName(activeJob.JobDescription.TypeName);

            IWorkItemsGroup threadGroup;
            // Lookup and insertion happen under one lock, so two callers cannot create two groups
            // for the same assembly.
            lock (poolGroups) {
                if (!poolGroups.TryGetValue(assemblyName, out threadGroup)) {
                    poolGroups[assemblyName] = threadGroup = pool.CreateWorkItemsGroup(maxGroupConcurrency);

                    // With -1 the pool limit follows the groups: for example, with a group
                    // concurrency of 2, creating the third group sets MaxThreads to 3 × 2 = 6.
                    if (maxThreadCount == -1) {
                        pool.MaxThreads = poolGroups.Count * maxGroupConcurrency;
                    }
                }
            }

            // JobDispatched is counted only after Dispatch returns; if Dispatch throws, that job
            // is not counted as dispatched.
            threadGroup.QueueWorkItem((ActiveJobSnapshot state) => {
                dispatcher.Dispatch(state);
                performanceCounters.JobDispatched();
            }, activeJob);
        }
        
        private void OnMonitorJobLost(object sender, JobLostEventArgs e) {
            // resubmit job if possible
            log.InfoFormat("Resubmitting {0} jobs", e.Jobs.Length);
            // All reported jobs are counted as lost, but only those still in the journal are
            // queued again, so jobs cleaned up in the meantime are dropped.
            performanceCounters.JobLost(e.Jobs.Length);

            ActiveJobSnapshot activeJob;
            foreach (Guid jobId in e.Jobs) {
                if (journal.TryFindJob(jobId, out activeJob)) {
                    AddToDispatch(activeJob);
                }
            }
        }
        
        private void OnDispatchError(object sender, DispatchErrorEventArgs e) {
            performanceCounters.JobDispatchError();
        }
        
        private void OnJobTracked(object sender, JobMonitoredEventArgs e) {
            performanceCounters.StartTrackingJob();
        }
        
        private void OnJobNotTracked(object sender, JobMonitoredEventArgs e) {
            performanceCounters.StopTrackingJob();
        }
        
        private void OnJobComplete(object sender, JobCompleteEventArgs e) {
            performanceCounters.JobComplete();
        }
        
        private void OnWorkerProcessAdded(object sender, WorkerChangedEventArgs e) {
            performanceCounters.AddWorkerProcess();
        }
        
        private void OnWorkerProcessRemoved(object sender, EventArgs e) {
            performanceCounters.RemoveWorkerProcess();
        }

        private void OnWorkerHung(object sender, WorkerHungEventArgs e) {
            // A hung worker is isolated rather than shut down like an idle one.
            manager.IsolateWorkerProcess(e.WorkerId);
        }

        //  in the case there are too many idle workers available
        private void OnIdleWorker(object sender, WorkerHungEventArgs e) {
            manager.ShutdownIdleWorkerProcess(e.WorkerId);
        }

        private void OnTerminateWorkerRequest(object sender, WorkerHungEventArgs e) {
            // A terminate request is handled the same way as a hung worker: the worker is
            // isolated.
            manager.IsolateWorkerProcess(e.WorkerId);
        }

        private void OnPluginStoreContentChanged(object sender, PluginChangedEventArgs e) {
            log.InfoFormat("Plugin {0} changed. Isolate all workers.", e.PluginInfo.Name);
            // Isolation is keyed by the plugin info, so workers tied to that plugin are isolated.
            manager.IsolateWorkerProcess(e.PluginInfo);
        }

        /// <summary>
        /// Deletes worker log files older than the configured maximum age from the directory of the
        /// configured log file; it returns early, logging why, when no log path is configured or
        /// its directory does not exist.
        /// </summary>
        private void DeleteOldWorkerProcessLogs() {
            using (log.Block()) {
                var logPath = LogConfiguration.RetrieveLogFilePath();
                if (string.IsNullOrEmpty(logPath)) {
                    log.Info("No log file path found");
                    return;
                }
                var logDir = Path.GetDirectoryName(logPath);
                if (!Directory.Exists(logDir)) {
                    log.InfoFormat("Directory {0} not found", logDir);
                    return;
                }

                var maxAge = JobEngineSettings.GetSection().MaxWorkerProcessLogFileAge;
                FileHelper.DeleteOldFiles(logDir, "SWJobEngineWorker_*", maxAge);
            }
        }
    }
}
