/*
 * Tracks the worker processes that run jobs. Each worker is kept in at most one of three
 * dictionaries (active, isolated or errored), and all three are guarded by thisLock.
 * FindWorkerProcess reuses an active worker for the same plugin assembly and bitness that has
 * spare capacity. Otherwise it starts a new one, up to a cap, and reserves a job slot on the
 * chosen worker. Isolation takes a worker out of the active set so it receives no new jobs. Idle
 * shutdown or an Errored event terminates a worker and deletes its per-worker result folders. Add
 * and remove notifications are raised outside the lock, and Dispose shuts down every tracked
 * worker.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.IO;
using ValteMex.Logging;

using System.Linq;
using System.Security.Principal;
using System.Transactions;

namespace ValteMex.JobEngine.Engine
{
    internal class WorkerProcessManager : IWorkerProcessManager, IDisposable
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Every read, move or removal across the three dictionaries happens inside a lock on this
        /// object. A worker therefore never appears half-moved to another thread.
        /// </summary>
        private object thisLock = new object();
        /// <summary>
        /// This is the cap on active workers per plugin assembly and bitness. It is stored as twice
        /// the value passed to the constructor.
        /// </summary>
        private readonly int maxWorkers;
        private readonly int maxJobsPerWorker;

        private readonly IWorkerProcessProxyFactory proxyFactory;

        /// <summary>
        /// Only the active set is searched when a job needs a worker. The isolated set can still be
        /// reached through the indexer. The errored set is kept only so the indexer can report
        /// those workers as unavailable, until shutdown or Dispose removes them.
        /// </summary>
        private Dictionary<Guid, WorkerProcess> activeWorkerProcesses = new Dictionary<Guid, WorkerProcess>();
        private Dictionary<Guid, WorkerProcess> erroredWorkerProcesses = new Dictionary<Guid, WorkerProcess>();
        private Dictionary<Guid, WorkerProcess> isolatedWorkerProcesses = new Dictionary<Guid, WorkerProcess>();

        public event EventHandler<WorkerChangedEventArgs> WorkerProcessAdded;
        public event EventHandler WorkerProcessRemoved;

        public WorkerProcessManager(int maxWorkers, int maxJobsPerWorker, IWorkerProcessProxyFactory proxyFactory, string shadowCopyCacheRoot)
        {
            using (log.Block())
            {
                #region Validate parameters
                if (proxyFactory == null)
                {
                    throw new ArgumentNullException("proxyFactory");
                }

                if (shadowCopyCacheRoot == null)
                {
                    throw new ArgumentNullException("shadowCopyCacheRoot");
                }
                #endregion

                // Example: passing 4 stores 8, so up to 8 active workers may run for one assembly
                // and bitness.
                this.maxWorkers = maxWorkers * 2;
                this.maxJobsPerWorker = maxJobsPerWorker;
                this.proxyFactory = proxyFactory;

                // Both cleanups run before any worker has been created, so no live worker's files
                // can be deleted here.
                CleanupShadowCopyCache(shadowCopyCacheRoot);

                CleanupOldWorkerResults();
            }
        }

        public IWorkerProcess FindWorkerProcess(JobDescription job)
        {
            using (log.Block())
            {
                #region Validate parameters
                if (job == null)
                {
                    throw new ArgumentNullException("job");
                }
                #endregion

                // The assembly part of the job's type name, together with Use64Bit, decides which
                // workers may serve the job.
                string assemblyName = TypeNameUtil.GetAssemblyName(job.TypeName);
                bool processAdded = false;

                WorkerProcess workerProcess;
                // Lookup, possible creation and reservation all happen under one lock. Two callers
                // therefore cannot both claim the last free slot on a worker, and the cap check
                // cannot be passed twice for the same vacancy.
                lock (thisLock)
                {
                    workerProcess = FindAvailableWorkerProcess(assemblyName, job.Use64Bit);
                    if (workerProcess == null)
                    {
                        if (CanAddAdditionalWorkerProcess(assemblyName, job.Use64Bit))
                        {
                            workerProcess = AddWorkerProcess(job, assemblyName, job.Use64Bit);
                            processAdded = true;
                        }
                        else
                        {
                            // Reached when the cap is hit for this assembly and bitness.
                            // CanAddAdditionalWorkerProcess may also throw a WebException before
                            // this point.
                            throw new WorkerNotAvailableException("No worker process available");
                        }
                    }

                    workerProcess.ReserveJob();
                }

                if (processAdded)
                {
                    // Don't call event handlers while holding the lock!
                    OnWorkerProcessAdded(workerProcess);
                }

                return workerProcess;
            }
        }

        /// <summary>
        /// Counts only active workers with the same assembly name and bitness, so isolated and
        /// errored workers do not use up the cap. When the settings require network connectivity
        /// and none is available, this throws instead of returning false. The caller must hold
        /// thisLock.
        /// </summary>
        private bool CanAddAdditionalWorkerProcess(string assemblyName, bool use64Bit)
        {
            bool result = false;

            if (WorkerProcessSettings.GetSection().RequireNetworkConnectivity &&
                !NetworkInterface.GetIsNetworkAvailable())
            {
                if (log.IsDebugEnabled)
                    log.Debug("The network is not available for running jobs so we will not start any more worker processes.");

                throw new System.Net.WebException("Network not available.");
            }

            int activeWorkerCount = 0;

            foreach (WorkerProcess process in activeWorkerProcesses.Values)
            {
                if (process.Plugin == assemblyName && process.Use64Bit == use64Bit)
                {
                    activeWorkerCount++;
                }
            }

            // Example: with maxWorkers at 8 and 8 matching active workers, the result stays false
            // and a warning is logged.
            if (activeWorkerCount < maxWorkers)
            {
                result = true;
            }
            else
            {
                log.WarnFormat("Unable to add worker process for {0}", assemblyName);
            }

            return result;
        }

        /// <summary>
        /// Moving a worker to the isolated set means FindAvailableWorkerProcess no longer offers
        /// it, while its jobs can still be reached through the indexer. Isolating an already
        /// isolated worker does nothing, and an unknown id throws ArgumentException.
        /// </summary>
        public void IsolateWorkerProcess(Guid workerId)
        {
            using (log.Block())
            {
                if (log.IsInfoEnabled)
                {
                    log.InfoFormat("Isolating worker process {0}", workerId);
                }

                WorkerProcess process = null;

                lock (thisLock)
                {
                    if (activeWorkerProcesses.ContainsKey(workerId))
                    {
                        process = activeWorkerProcesses[workerId];
                        activeWorkerProcesses.Remove(workerId);
                    }
                    else if (erroredWorkerProcesses.ContainsKey(workerId))
                    {
                        process = erroredWorkerProcesses[workerId];
                        erroredWorkerProcesses.Remove(workerId);
                    }
                    else if (isolatedWorkerProcesses.ContainsKey(workerId))
                    {
                        //Silently exit, this is already taken care of.
                        return;
                    }
                    else
                    {
                        throw new ArgumentException("Unknown worker process engineId", "workerId");
                    }

                    isolatedWorkerProcesses.Add(workerId, process);
                }
            }
        }

        /// <summary>
        /// The matching workers are copied under the lock, then isolated one by one outside it, and
        /// each call takes the lock again. Plugin names are compared here ignoring case, whereas
        /// finding and counting workers uses the case-sensitive == operator.
        /// </summary>
        public void IsolateWorkerProcess(PluginInfo pluginInfo)
        {
            if (null == pluginInfo)
            {
                throw new ArgumentNullException(nameof(pluginInfo));
            }

            List<WorkerProcess> processes;

            lock (thisLock)
            {
                processes = activeWorkerProcesses.Where(n => n.Value.Plugin.Equals(pluginInfo.AssemblyName, StringComparison.OrdinalIgnoreCase))
                            .Select(n => n.Value)
                            .ToList();
            }

            processes.ForEach(n => IsolateWorkerProcess(n.Id));
        }

        /// <summary>
        /// An active worker that has gained reservations since it was found idle is left running.
        /// Otherwise the worker is removed from whichever set holds it. It is then terminated, its
        /// result folders are deleted and WorkerProcessRemoved is raised. An unknown id throws.
        /// </summary>
        public void ShutdownIdleWorkerProcess(Guid workerId)
        {
            using (log.Block())
            {
                if (log.IsInfoEnabled)
                {
                    log.InfoFormat("Shutting down idle worker process {0}", workerId);
                }

                WorkerProcess process = null;

                lock (thisLock)
                {
                    if (isolatedWorkerProcesses.ContainsKey(workerId))
                    {
                        process = isolatedWorkerProcesses[workerId];
                        isolatedWorkerProcesses.Remove(workerId);
                    }
                    else if (activeWorkerProcesses.ContainsKey(workerId))
                    {
                        //this means jobs were reserved since we detected the process is idle.
                        //back off and let the reservations complete.
                        if (activeWorkerProcesses[workerId].ReservedCount > 0)
                        {
                            log.Debug("Not shutting down idle worker because job(s) have been reserved since detecting idle condition");
                            return;
                        }

                        process = activeWorkerProcesses[workerId];
                        activeWorkerProcesses.Remove(workerId);
                    }
                    else if (erroredWorkerProcesses.ContainsKey(workerId))
                    {
                        process = erroredWorkerProcesses[workerId];
                        erroredWorkerProcesses.Remove(workerId);
                    }
                    else
                    {
                        throw new ArgumentException("Unknown worker process engineId", "workerId");
                    }
                }

                // These steps run after the lock is released, so slow termination, disk deletes or
                // event handlers do not block other callers.
                process.Terminate();
                CleanupWorkerResultsFiles(workerId);
                OnWorkerProcessRemoved();
            }
        }

        /// <summary>
        /// Returns the first match in dictionary enumeration order, not the least loaded worker.
        /// Example: with maxJobsPerWorker 5, a worker already holding 5 jobs is skipped. The caller
        /// must hold thisLock.
        /// </summary>
        private WorkerProcess FindAvailableWorkerProcess(string assemblyName, bool use64Bit)
        {
            using (log.Block())
            {
                foreach (WorkerProcess process in activeWorkerProcesses.Values)
                {
                    if (process.Plugin == assemblyName &&
                            process.Use64Bit == use64Bit &&
                            process.Available &&
                            process.JobCount < maxJobsPerWorker)
                    {
                        return process;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The new worker is created through the proxy factory with the job's custom worker
        /// settings. Errored is subscribed before the worker is added to the active set, so a later
        /// failure reaches OnWorkerProcessErrored. The caller must hold thisLock.
        /// </summary>
        private WorkerProcess AddWorkerProcess(JobDescription job, string assemblyName, bool use64Bit)
        {
            using (log.Block())
            {
                var workerConfiguration = new WorkerConfiguration
                {
                    WorkerType = job.WorkerType,
                    Use64Bit = use64Bit,
                    CommandLine = job.CustomWorkerCommandLine,
                    CommandArguments = job.CustomWorkerCommandArgs,
                    MaxJobsPerWorker = maxJobsPerWorker
                };
                WorkerProcess process = new WorkerProcess(proxyFactory.CreateProxy(maxJobsPerWorker, assemblyName, workerConfiguration, JobEngineSettings.ServiceOperationMode), assemblyName, use64Bit);
                process.Errored += OnWorkerProcessErrored;
                activeWorkerProcesses.Add(process.Id, process);

                return process;
            }
        }

        public void Shutdown()
        {
            Dispose();
        }

        /// <summary>
        /// Active and isolated workers are returned. An errored worker throws
        /// WorkerNotAvailableException, and an unknown id throws ArgumentException.
        /// </summary>
        public IWorkerProcess this[Guid workerId]
        {
            get
            {
                using (log.Block())
                {
                    lock (thisLock)
                    {
                        if (activeWorkerProcesses.ContainsKey(workerId))
                        {
                            return activeWorkerProcesses[workerId];
                        }
                        else if (isolatedWorkerProcesses.ContainsKey(workerId))
                        {
                            return isolatedWorkerProcesses[workerId];
                        }
                        else if (erroredWorkerProcesses.ContainsKey(workerId))
                        {
                            throw new WorkerNotAvailableException(workerId);
                        }
                    }

                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Worker process '{0}' not found", workerId), "workerId");
                }
            }
        }

        #region Implementation of IDisposable
        public bool disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Calls Shutdown on every worker in all three sets under the lock, then empties the sets.
        /// The disposed flag makes later calls do nothing. WorkerProcessRemoved is not raised on
        /// this path.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    lock (thisLock)
                    {
                        foreach (WorkerProcess process in activeWorkerProcesses.Values)
                        {
                            process.Shutdown();
                        }
                        activeWorkerProcesses.Clear();

                        foreach (WorkerProcess process in isolatedWorkerProcesses.Values)
                        {
                            process.Shutdown();
                        }
                        isolatedWorkerProcesses.Clear();

                        foreach (WorkerProcess process in erroredWorkerProcesses.Values)
                        {
                            process.Shutdown();
                        }
                        erroredWorkerProcesses.Clear();
                    }
                }

                disposed = true;
            }
        }

        #endregion

        /// <summary>
        /// The sender must be the WorkerProcess that raised Errored. The worker is moved to the
        /// errored set so the indexer reports it as unavailable. It is then terminated and its
        /// folders deleted outside the lock. WorkerProcessRemoved is not raised here, and the entry
        /// stays until ShutdownIdleWorkerProcess or Dispose removes it.
        /// </summary>
        private void OnWorkerProcessErrored(object sender, EventArgs e)
        {
            using (log.Block())
            {
                WorkerProcess workerProcess = (WorkerProcess)sender;

                if (log.IsInfoEnabled)
                {
                    log.InfoFormat("Worker process {0} errored out", workerProcess.Id);
                }

                lock (thisLock)
                {
                    if (activeWorkerProcesses.ContainsKey(workerProcess.Id))
                    {
                        activeWorkerProcesses.Remove(workerProcess.Id);
                    }

                    if (isolatedWorkerProcesses.ContainsKey(workerProcess.Id))
                    {
                        isolatedWorkerProcesses.Remove(workerProcess.Id);
                    }

                    erroredWorkerProcesses.Add(workerProcess.Id, workerProcess);
                }

                workerProcess.Terminate();
                CleanupWorkerResultsFiles(workerProcess.Id);
            } // using (log.Block())
        }

        private void OnWorkerProcessAdded(WorkerProcess process)
        {
            using (log.Block())
            {
                // The null check skips raising the event when nobody has subscribed.
                if (WorkerProcessAdded != null)
                {
                    WorkerProcessAdded(this, new WorkerChangedEventArgs(process.Id));
                }
            }
        }

        private void OnWorkerProcessRemoved()
        {
            using (log.Block())
            {
                if (WorkerProcessRemoved != null)
                {
                    WorkerProcessRemoved(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Deletes the whole cache tree recursively. Failures are only logged, so construction
        /// continues even if the folder is locked.
        /// </summary>
        private void CleanupShadowCopyCache(string shadowCopyCacheRoot)
        {
            using (log.Block())
            {
                try
                {
                    if (Directory.Exists(shadowCopyCacheRoot))
                    {
                        Directory.Delete(shadowCopyCacheRoot, true);
                    }
                }
                catch (Exception ex)
                {
                    log.Warn("Error deleting shadow copy cache folder", ex);
                }
            } // using (log.Block())
        }

        /// <summary>
        /// Wipes both roots entirely, including per-worker folders left over from earlier runs.
        /// </summary>
        private void CleanupOldWorkerResults()
        {
            FileHelper.SafeDeleteDirectory(WellKnownLocations.AgentDispatcherRoot);
            FileHelper.SafeDeleteDirectory(WellKnownLocations.ThresholdStreamTempRoot);
        }

        /// <summary>
        /// Each worker owns a folder named by its Guid under both roots, for example
        /// AgentDispatcherRoot\{guid}. Both folders are removed whenever that worker is terminated.
        /// </summary>
        private void CleanupWorkerResultsFiles(Guid workerId)
        {
            // Cleanup agent dispatcher
            string dirPath = string.Format(@"{0}\{1}", WellKnownLocations.AgentDispatcherRoot, workerId.ToString());
            FileHelper.SafeDeleteDirectory(dirPath);

            // Cleanup threshold streams
            dirPath = string.Format(@"{0}\{1}", WellKnownLocations.ThresholdStreamTempRoot, workerId.ToString());
            FileHelper.SafeDeleteDirectory(dirPath);
        }

   } // class
}
