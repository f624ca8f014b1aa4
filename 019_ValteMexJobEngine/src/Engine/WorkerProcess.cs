/*
 * Wraps a proxy to one worker process. It forwards job submission, cancellation, result retrieval
 * and cleanup to that proxy, and it counts the jobs reserved for and running in the process. Every
 * remote call runs in the same loop: a TimeoutException or CommunicationException is logged, the
 * proxy is aborted and connected again, and the call is repeated. All methods share one reconnect
 * budget in retryCount. Once that budget is spent, the process is marked unavailable, Errored is
 * raised once and JobEngineCommunicationException is thrown. A caller reserves a slot with
 * ReserveJob before SubmitJob, and a successful submit turns that reservation into a running job.
 */
using System;
using System.ServiceModel;
using System.Threading;
using System.IO;

using ValteMex.Logging;

namespace ValteMex.JobEngine.Engine
{

    /// <summary>
    /// Represents a worker process
    /// </summary>
    internal class WorkerProcess : IWorkerProcess
    {
        #region Declarations block

        /// <summary>
        /// This is the number of reconnects allowed over the life of the instance, not per call, so
        /// the fourth Reconnect fails.
        /// </summary>
        const int MaxRetryCount = 3;

        static readonly Log log = new Log();

        IWorkerProcessProxy proxy;

        /// <summary>
        /// thisLock guards available, use64Bit and erroredRaised, while jobCountLock guards
        /// jobCount and reservedCount, so counter updates don't wait on availability checks.
        /// </summary>
        object thisLock = new object();
        object jobCountLock = new object();

        int jobCount;
        int reservedCount;
        /// <summary>
        /// This is a long so it can be passed to Interlocked.Increment; only Reconnect changes it,
        /// and only by incrementing it.
        /// </summary>
        long retryCount;
        bool erroredRaised;

        bool disposed;

        bool available = true;
        bool use64Bit;

        string plugin;

        /// <summary>
        /// This is set at construction and at the start of every SubmitJob call, including calls
        /// that later fail.
        /// </summary>
        private DateTime lastReceivedJob = DateTime.UtcNow;

        #endregion

        #region Events block 

        public event EventHandler Errored; //< Raised once when the process errores out and the client can't recover

        #endregion

        #region Properties block 

        public Guid Id { get { return proxy.Id; } }

        public int JobCount
        {
            get
            {
                lock (jobCountLock)
                    return jobCount;
            }
        }

        public int ReservedCount
        {
            get
            {
                lock (jobCountLock)
                    return reservedCount;
            }
        }

        /// <summary>
        /// This counts a job promised to this process ahead of SubmitJob; a successful SubmitJob
        /// decrements reservedCount and increments jobCount.
        /// </summary>
        public void ReserveJob()
        {
            lock (jobCountLock)
                ++reservedCount;
        }


        public bool Available
        {
            get
            {
                lock (thisLock)
                    return available;
            }
        }

        public bool Use64Bit
        {
            get
            {
                lock (thisLock)
                    return use64Bit;
            }
        }

        public string Plugin
        {
            get { return plugin; }
        }

        public DateTime LastReceivedJob
        {
            get { return lastReceivedJob; }
        }
        #endregion

        #region Constructor block

        /// <summary>
        /// A null proxy or a null or empty assemblyName throws before any field is set;
        /// assemblyName becomes Plugin.
        /// </summary>
        public WorkerProcess(IWorkerProcessProxy proxy, String assemblyName, bool use64Bit)
        {
            if (proxy == null) throw new ArgumentNullException("proxy");
            if (String.IsNullOrEmpty(assemblyName)) throw new ArgumentException("assemblyName");

            this.proxy = proxy;
            this.plugin = assemblyName;
            this.use64Bit = use64Bit;
        }
        #endregion

        #region Public methods block 

        public void Terminate()
        {
            proxy.Terminate();
        }

        /// <summary>
        /// Shutdown only disposes the proxy and does not call Terminate on it.
        /// </summary>
        public void Shutdown()
        {
            Dispose();
        }

        public void SubmitJob(Guid jobId, JobDescription jobConfiguration, JobExecutionInfo jobExecutionInfo)
        {
            if (log.IsDebugEnabled) log.DebugFormat("Submit Job {0}", jobId);

            bool retry = false;
            lastReceivedJob = DateTime.UtcNow;

            // The loop ends only by a return or a thrown exception: timeouts and communication
            // failures retry, any other exception type propagates unchanged, and Reconnect throws
            // once the shared budget is spent.
            do
            {
                try
                {
                    // The first pass skips Reconnect, and each failed pass sets retry, so every
                    // later pass aborts and reconnects before calling the proxy again.
                    if (retry)
                        Reconnect();

                    proxy.SubmitJob(jobId, jobConfiguration, jobExecutionInfo);

                    // The counters change only after the proxy call returns, so a submit that ends
                    // in an exception leaves reservedCount and jobCount as they were.
                    lock (jobCountLock)
                    {
                        --reservedCount;
                        ++jobCount;
                    }
                    return;

                }
                catch (TimeoutException e)
                {
                    log.Warn("Timeout detected", e);
                    retry = true;
                }
                catch (CommunicationException e)
                {
                    log.Warn("CommunicationException detected", e);
                    retry = true;

                    // FaultException<ExceptionDetail> derives from CommunicationException, so a
                    // fault sent back by the worker lands in this handler; when its detail names
                    // FileNotFoundException, the loop ends with MissingPluginException for the
                    // job's TypeName instead of reconnecting.
                    var fex = e as FaultException<ExceptionDetail>;
                    if (fex != null && fex.Detail.Type.Equals("System.IO.FileNotFoundException"))
                       throw new MissingPluginException(jobConfiguration.TypeName, e);
                }
            } while (true);
        }

        public void CancelJob(Guid jobId)
        {
            log.Debug("CancelJob");

            bool retry = false;

            do
            {
                try
                {
                    if (retry)
                        Reconnect();

                    proxy.CancelJob(jobId);
                    return;

                }
                catch (TimeoutException e)
                {
                    log.Warn("Timeout detected", e);
                    retry = true;
                }
                catch (CommunicationException e)
                {
                    log.Warn("CommunicationException detected", e);
                    retry = true;
                }
            } while (true);
        }

        public JobResult[] GetJobResult(Guid[] jobIds)
        {
            log.Debug("GetJobResult");

            bool retry = false;
            do
            {
                try
                {
                    if (retry)
                        Reconnect();

                    var tmp = proxy.GetJobResult(jobIds);
                    return tmp;

                }
                catch (TimeoutException e)
                {
                    log.Warn("Timeout detected", e);
                    retry = true;
                }
                catch (CommunicationException e)
                {
                    log.Warn("CommunicationException detected", e);
                    retry = true;
                }
            } while (true);
        }

        public Stream GetJobResultStream(Guid jobId)
        {
            log.Debug("GetJobResultStream");

            bool retry = false;
            do
            {
                try
                {
                    if (retry)
                        Reconnect();

                    var tmp = proxy.GetJobResultStream(jobId);
                    return tmp;

                }
                catch (TimeoutException e)
                {
                    log.Warn("Timeout detected", e);
                    retry = true;
                }
                catch (CommunicationException e)
                {
                    log.Warn("CommunicationException detected", e);
                    retry = true;
                }
            } while (true);
        }

        public void CleanupJobResults(Guid[] jobIds)
        {
            if (jobIds == null)
                throw new ArgumentNullException("jobIds");
            // jobCount drops by the number of ids before the remote call, so it is lowered even if
            // the cleanup then fails, and each duplicate id is counted; for example, jobCount 5
            // with three ids becomes 2.
            lock (jobCountLock)
                jobCount -= jobIds.Length;

            bool retry = false;
            do
            {
                try
                {
                    if (retry)
                        Reconnect();

                    proxy.CleanupJobResults(jobIds);
                    return;

                }
                catch (TimeoutException e)
                {
                    log.Warn("Timeout detected", e);
                    retry = true;
                }
                catch (CommunicationException e)
                {
                    log.Warn("CommunicationException detected", e);
                    retry = true;
                }
            } while (true);
        }

        public InstalledPlugin[] GetInstalledPlugins()
        {
            // This wrapper always throws here and does not serve plugin listing.
            throw new InvalidOperationException("This method should never been called for a worker process");
        }

        public bool IsTerminationRequested()
        {
            bool retry = false;
            do
            {
                try
                {
                    if (retry)
                        Reconnect();

                    var result = proxy.IsTerminationRequested();
                    return result;

                }
                catch (TimeoutException e)
                {
                    log.Warn("Timeout detected", e);
                    retry = true;
                }
                catch (CommunicationException e)
                {
                    log.Warn("CommunicationException detected", e);
                    retry = true;
                }
            } while (true);
        }

        #endregion

        #region IDispose block 

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing; the proxy is disposed and cleared
        /// only when disposing is true, which here means a call from Dispose.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing && (proxy != null))
                {
                    proxy.Dispose();
                    proxy = null;
                }

                // Indicate that the instance has been disposed.
                disposed = true;
            }
        }

        #endregion

        #region Private methods block

        private void Reconnect()
        {
            // Interlocked.Increment gives each concurrent failure its own count; with
            // MaxRetryCount 3, failures in any methods reconnect at counts 1, 2 and 3, and count 4
            // marks the process unavailable, raises Errored and throws.
            if (Interlocked.Increment(ref retryCount) > MaxRetryCount)
            {
                lock (thisLock)
                    available = false;
                OnErrored();
                throw new JobEngineCommunicationException();
            }

            if (log.IsDebugEnabled) log.Debug("Reconnecting");

            // The proxy is aborted and then connected again, and the calling loop then repeats the
            // request.
            proxy.Abort();
            proxy.Connect();
        }

        /// <summary>
        /// Marks the remote connection as faulted beyond recovery and raises the Errored event once
        /// </summary>
        void OnErrored()
        {
            // The flag is tested and set under thisLock so that concurrent failures raise the
            // event only once, and the handlers run outside the lock.
            lock (thisLock)
            {
                if (erroredRaised)
                    return;

                erroredRaised = true;
            }

            if (log.IsDebugEnabled) log.Debug("Raising Errored event");

            if (Errored != null)
                Errored(this, EventArgs.Empty);
        }
        #endregion
    }
}
