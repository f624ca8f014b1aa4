/*
 * Starts a separate worker executable and forwards every job-engine call to it over a named-pipe
 * WCF channel. The constructor launches the process and passes it this proxy's GUID, the current
 * process id, the concurrency limit and the assembly name. It then waits until an event named by
 * that GUID is set, and opens a channel to an address built from the same GUID. A lock-guarded
 * Connected/Closed state gates the job calls through SyncPollingEngine. Teardown takes one of two
 * routes. Terminate aborts the channel, kills the process and deletes its shadow-copy cache
 * folder. Shutdown and Dispose ask the worker to shut down and then close the channel.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using ValteMex.JobEngine.Diagnostics;
using ValteMex.Logging;
using System.Globalization;
using System.IO;

namespace ValteMex.JobEngine.Engine
{
    internal class WorkerProcessWCFProxy : IWorkerProcessProxy, IJobExecutionEngine, IDisposable
    {
        /// <summary>
        /// Connect acts only from Closed and Abort only from Connected, so repeated calls to either
        /// are no-ops.
        /// </summary>
        private enum ProxyState
        {
            Connected,
            Closed
        }

        private static readonly Log log = new Log();

        private ChannelFactory<IJobExecutionEngine> channelFactory;
        private IJobExecutionEngine pollingEngine;
        private Process process;
        private int maxConcurrentJobs;
        /// <summary>
        /// The same value names the readiness event, is the worker's first argument and forms the
        /// pipe address, so all three stay in step.
        /// </summary>
        private Guid id = Guid.NewGuid();
        private ProxyState state = ProxyState.Closed;
        private bool use64Bit;
        private bool disposed = false;
        private readonly string shadowCopyCacheRoot;
        private readonly string assemblyName;
        /// <summary>
        /// Connect, Abort and SyncPollingEngine take this lock around every read and write of
        /// state, pollingEngine and channelFactory.
        /// </summary>
        private readonly object thisLock = new object();


        /// <summary>
        /// Called with the cache directory path only when Terminate's fifth delete attempt fails;
        /// it may be left null.
        /// </summary>
        public Action<string> CallbackOnErrorClearShadowCopy;

        #region WorkerProcessProxy overrides
        public Guid Id
        {
            get
            {
                return id;
            }
        }

        public void Connect()
        {
            lock (thisLock)
            {
                if (state != ProxyState.Closed)
                {
                    return;
                }

                log.Debug("Connecting");

                bool success = false;

                try
                {
                    // The binding settings are loaded from the application configuration entry
                    // with this name.
                    NetNamedPipeBinding binding = new NetNamedPipeBinding("NamedPipeClientBinding");

                    EndpointAddress endPointAddress = new EndpointAddress(string.Format(CultureInfo.InvariantCulture, "net.pipe://localhost/agent/{0}", id));

                    channelFactory = new ChannelFactory<IJobExecutionEngine>(binding, endPointAddress);
                    pollingEngine = channelFactory.CreateChannel();
                    ((ICommunicationObject)pollingEngine).Open();

                    state = ProxyState.Connected;
                    success = true;
                }
                catch
                {
                    // Partly built channel objects are released and the state reset to Closed
                    // before the exception is rethrown, so a later Connect starts over from
                    // nothing.
                    try
                    {
                        if (pollingEngine != null)
                        {
                            WCFChannelFactory<IJobExecutionEngine>.SafeCloseProxy(pollingEngine);
                            pollingEngine = null;
                        }
                        if (channelFactory != null)
                        {
                            channelFactory.Abort();
                            channelFactory = null;
                        }
                    }
                    finally
                    {
                        state = ProxyState.Closed;
                    }

                    throw;
                }
                finally
                {
                    // This runs alongside the rethrow above, so a failed connect is both logged
                    // and propagated.
                    if (!success)
                    {
                        log.WarnFormat("An error occured when connecting to the communication channel.");
                    }
                }
            }
        }

        public void Abort()
        {
            lock (thisLock)
            {
                if (state != ProxyState.Connected)
                {
                    return;
                }

                log.Debug("Aborting");

                bool success = false;

                try
                {
                    if (pollingEngine != null)
                    {
                        WCFChannelFactory<IJobExecutionEngine>.SafeCloseProxy(pollingEngine);
                        pollingEngine = null;
                    }

                    if (channelFactory != null)
                    {
                        channelFactory.Abort();
                        channelFactory = null;
                    }

                    success = true;
                }
                finally
                {
                    // Because this is in the finally block, the proxy ends up Closed even when
                    // closing the channel throws, and that exception still reaches the caller
                    // after the warning.
                    state = ProxyState.Closed;

                    if (!success)
                    {
                        log.Warn("An error occured while aborting the communication channel.");
                    }
                }
            }
        }

        public void Terminate()
        {
            try
            {
                // Abort logs its own failures, so they are swallowed here and the kill and cache
                // cleanup still run.
                this.Abort();
            }
            catch (Exception)
            {
                // Already logged
            }

            try
            {
                if (process != null)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception e)
                    {
                        log.Warn("Kill failed", e);
                    }

                    // The folder is keyed by the worker's process id; for example, a root of
                    // "cache" and pid 4120 give cache\ShadowCopyCache-4120.
                    String pathForShadowCopyCache = Path.Combine(shadowCopyCacheRoot, String.Format(CultureInfo.InvariantCulture, "ShadowCopyCache-{0}", process.Id));
                    int retryCount = 0;
                    // The loop makes up to five attempts and sleeps 200 ms before each attempt
                    // after the first, so a directory still in use just after the kill gets more
                    // chances.
                    while (retryCount++ < 5)
                    {
                        if (retryCount > 1)
                        {
                            Thread.Sleep(200);
                        }
                        try
                        {
                            if (Directory.Exists(pathForShadowCopyCache))
                            {
                                Directory.Delete(pathForShadowCopyCache, true);
                            }
                            // The loop also stops here when the directory does not exist.
                            break;
                        }
                        catch (Exception e)
                        {
                            // Earlier failures are retried silently; only the last one is logged
                            // and handed to the callback.
                            if (retryCount == 5)
                            {
                                log.Warn(string.Format("Could not delete {0}", pathForShadowCopyCache), e);
                                if (CallbackOnErrorClearShadowCopy != null)
                                    CallbackOnErrorClearShadowCopy(pathForShadowCopyCache);
                            }
                        }
                    }

                    process.Dispose();
                }
            }
            catch (Exception e)
            {
                log.Warn("Terminate failed", e);
            }
            finally
            {
                // Setting disposed means a later Dispose skips the remote Shutdown call and the
                // channel cleanup, which Terminate has already done through Abort.
                process = null;
                this.disposed = true;
            }
        }

        /// <summary>
        /// This is the graceful route: the worker is asked to stop through the channel, and the
        /// process is never killed here.
        /// </summary>
        public void Shutdown()
        {
            this.Dispose();
        }
        #endregion

        #region IJobExecutionEngine
        public void SubmitJob(Guid jobId, JobDescription jobConfiguration, JobExecutionInfo jobExecutionInfo)
        {
            // Every job call goes through SyncPollingEngine, so each one throws
            // CommunicationException unless the proxy is Connected.
            this.SyncPollingEngine.SubmitJob(jobId, jobConfiguration, jobExecutionInfo);
        }

        public void CancelJob(Guid jobId)
        {
            this.SyncPollingEngine.CancelJob(jobId);
        }

        public JobResult[] GetJobResult(Guid[] jobId)
        {
            return this.SyncPollingEngine.GetJobResult(jobId);
        }

        public Stream GetJobResultStream(Guid jobId)
        {
            return this.SyncPollingEngine.GetJobResultStream(jobId);
        }

        public void CleanupJobResults(Guid[] jobIds)
        {
            this.SyncPollingEngine.CleanupJobResults(jobIds);
        }

        public InstalledPlugin[] GetInstalledPlugins()
        {
            return this.SyncPollingEngine.GetInstalledPlugins();
        }

        public bool IsTerminationRequested()
        {
            return this.SyncPollingEngine.IsTerminationRequested();
        }

        #endregion

        #region IDisposable interface
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Errors from the remote Shutdown are logged and ignored so that the channel is still
        /// closed and the Process handle released; the process itself is not killed.
        /// </summary>
        private void Dispose(bool disposing)
        {

            // Terminate also sets this flag, so after Terminate this method does nothing.
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (pollingEngine != null)
                    {
                        try
                        {
                            pollingEngine.Shutdown();
                        }
                        catch (Exception e)
                        {
                            log.Warn("Ignoring exception thrown during shutdown", e);
                        }

                        WCFChannelFactory<IJobExecutionEngine>.SafeCloseProxy(pollingEngine);
                        pollingEngine = null;
                    }

                    if (channelFactory != null)
                    {
                        channelFactory.Abort();
                        channelFactory = null;
                    }

                    if (process != null)
                    {
                        process.Dispose();
                        process = null;
                    }
                }

                this.disposed = true;
            }
        }
        #endregion

        public WorkerProcessWCFProxy(string shadowCopyCacheRoot, int maxConcurrentJobs, string assemblyName, bool use64Bit)
        {
            this.maxConcurrentJobs = maxConcurrentJobs;
            this.shadowCopyCacheRoot = shadowCopyCacheRoot;
            this.assemblyName = assemblyName;
            this.use64Bit = use64Bit;
            // If either step fails, Terminate kills any started worker and removes its cache
            // before the exception is rethrown, so a failed construction does not leave a worker
            // process running.
            try
            {
                this.LaunchWorkerProcess();
                this.Connect();
            }
            catch
            {
                this.Terminate();
                throw;
            }
        }

        private void LaunchWorkerProcess()
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Launching Worker Process");
            }

            ProcessStartInfo si = null;
            // A 64-bit request on a 32-bit OS is only logged as a warning; the 64-bit executable
            // is still started.
            if (use64Bit)
            {
                if (!X64Helper.Is64BitOperatingSystem())
                {
                   log.WarnFormat("Launching 64-bit worker on 32-bit OS.  AssemblyName: {0}", assemblyName);
                }
                si = new ProcessStartInfo(@"SWJobEngineWorker2x64.exe");
            }
            else
            {
                si = new ProcessStartInfo(@"SWJobEngineWorker2.exe");
            }
            si.UseShellExecute = false;

            // The four values are joined with spaces, for example "3f2a… 1234 4 Plugins": id, this
            // process's pid, the job limit and the assembly name.
            si.Arguments = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", id.ToString(), Process.GetCurrentProcess().Id, maxConcurrentJobs, assemblyName);

            // The event is created before the process starts, initially unsignaled and
            // manual-reset, so a signal sent at any point after launch is not missed.
            using (EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.ManualReset, id.ToString()))
            {
                process = Process.Start(si);
                bool signaled = false;
                do
                {
                    // The loop polls every 10 ms. Between polls it checks whether the worker has
                    // exited, so a worker that dies before signaling causes an exception rather
                    // than an endless wait.
                    signaled = handle.WaitOne(10, false);

                    if (!signaled)
                    {
                        bool finished = process.WaitForExit(0);

                        if (finished)
                        {
                            //Process failed on launch
                            throw new Exception("Failure starting worker process");
                        }
                    }
                }
                while (!signaled);
            }

            if (log.IsInfoEnabled)
            {
                log.InfoFormat("worker process {0} has pid {1}", id, process.Id);
            }
        }

        /// <summary>
        /// Callers get the channel only while Connected; in any other state the exception message
        /// reports the current state.
        /// </summary>
        private IJobExecutionEngine SyncPollingEngine
        {
            get
            {
                lock (thisLock)
                {
                    if (state != ProxyState.Connected)
                    {
                        throw new CommunicationException(string.Format(CultureInfo.InvariantCulture, "Cannot access the proxy while in state {0}", state));
                    }

                    return this.pollingEngine;
                }
            }
        }
    }
}
