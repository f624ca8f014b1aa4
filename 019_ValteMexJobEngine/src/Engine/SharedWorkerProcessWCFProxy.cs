/*
 * Starts a shared worker through the controller, waits on a named event until that worker is
 * ready, then opens a WCF channel to it and forwards job calls over that channel. The constructor
 * runs LaunchWorker and then Connect. Every job call goes through SyncPollingEngine, which checks
 * the state under thisLock and throws unless the proxy is Connected. Connect and Abort move the
 * state between Closed and Connected. Dispose and the background Terminate ask the worker to shut
 * down, close the channel and call RemoveWorker on the controller.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading;
using ValteMex.Logging;
using ValteMex.JobEngine.IO;

namespace ValteMex.JobEngine.Engine
{
    internal class SharedWorkerProcessWCFProxy : WorkerProcessProxyBase, IWorkerProcessProxyWithShadowCacheCleanup
    {
        private readonly int maxConcurrentJobs;
        private readonly string assemblyName;
        /// <summary>
        /// Names the worker's ready event, is passed to StartWorker, and forms the last segment of
        /// the endpoint address, so the worker and this proxy must use the same value.
        /// </summary>
        private Guid id;
        private readonly int workerId;
        private readonly WorkerConfiguration workerConfiguration;
        private IWorkerControllerProxy workerController;

        // Used to lock access to the proxy to make it thread safe
        private readonly object thisLock = new object();

        private bool disposed = false;

        // The channel factory used to create IJobExecutionEngine objects
        private ChannelFactory<IJobExecutionEngine> channelFactory;
        private IJobExecutionEngine pollingEngine;

        // Keeps track of the proxy's state.
        private ProxyState state = ProxyState.Closed;

        private static readonly Log log = new Log();
        /// <summary>
        /// Static counter shared by every instance in the process; the first proxy gets 1, so its
        /// identifier is "s-1".
        /// </summary>
        private static int workerIdCounter = 0;

        /// <summary>
        /// All fields are set before LaunchWorker and Connect because LaunchWorker reads id,
        /// maxConcurrentJobs, assemblyName and workerController, and Connect reads
        /// workerConfiguration; if either call throws, no proxy is returned.
        /// </summary>
        public SharedWorkerProcessWCFProxy(IWorkerControllerProxy workerController, int maxConcurrentJobs,
                                           string assemblyName, WorkerConfiguration workerConfiguration)
        {
            // Interlocked.Increment returns the new value atomically, so constructors running at
            // the same time never share a number.
            workerId = Interlocked.Increment(ref workerIdCounter);
            id = Guid.NewGuid();
            this.maxConcurrentJobs = maxConcurrentJobs;
            this.assemblyName = assemblyName;
            this.workerController = workerController;
            this.workerConfiguration = workerConfiguration;

            //Launch worker process
            LaunchWorker();
            //Setup communication channel to the worker.
            Connect();
        }

        protected override string WorkerIdentifier
        {
            get { return "s-" + workerId; }
        }

        protected override Log Log
        {
            get { return log; }
        }

        public Guid Id
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Does nothing unless the state is Closed, so a second call is harmless; after a failure
        /// the state is back to Closed, so a later call can retry.
        /// </summary>
        public void Connect()
        {

            lock (thisLock)
            {
                if (state != ProxyState.Closed)
                    return;

                log.Debug("Connecting");

                bool success = false;
                try
                {
                    // Create the channel factory.
                    channelFactory = CreateJobExecutionEngineChannelFactory();

                    // Create and open the channel
                    pollingEngine = channelFactory.CreateChannel();
                    ((ICommunicationObject)pollingEngine).Open();
                    state = ProxyState.Connected;
                    success = true;
                }
                catch
                {
                    // Releases whatever was created before the failure so a retry starts from
                    // nothing, then rethrows the original exception.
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
                    // success is still false on the rethrow path, so a failed connection always
                    // logs this warning.
                    if (!success)
                        log.WarnFormat("An error occured when connecting to the communication channel.");
                }
            }
        }

        /// <summary>
        /// Only acts when Connected; the finally sets Closed even if closing throws, so Connect can
        /// reopen the channel afterwards.
        /// </summary>
        public void Abort()
        {
            lock (thisLock)
            {
                if (state != ProxyState.Connected)
                    return;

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
                    state = ProxyState.Closed;
                    if (!success)
                        log.Warn("An error occured while aborting the communication channel.");
                }
            }
        }

        /// <summary>
        /// Returns at once; the work runs on a thread-pool thread without taking thisLock. Shutdown
        /// errors are only logged at debug level, and the finally always calls RemoveWorker and
        /// sets disposed, so a later Dispose does nothing.
        /// </summary>
        public void Terminate()
        {
            ThreadPool.QueueUserWorkItem(
                delegate(Object x)
                {
                    try
                    {
                        pollingEngine.Shutdown();
                    }
                    catch (Exception ex)
                    {
                        log.Debug("Ignoring exception thrown during shutdown", ex);
                    }
                    
                    try
                    {
                        WCFChannelFactory<IJobExecutionEngine>.SafeCloseProxy(pollingEngine);
                        pollingEngine = null;

                        ClearShadowCopyCache();
                    }
                    catch (Exception ex)
                    {
                        log.Warn( "Terminate of shared worker failed", ex );
                    }
                    finally
                    {
                        workerController.RemoveWorker();
                        workerController = null;
                        disposed = true;
                    }
                });
        }

        public void Shutdown()
        {
            Dispose();
        }

        /// <summary>
        /// Like the other forwarding methods, it only holds the lock while fetching the channel.
        /// The remote call itself runs outside the lock, so calls can overlap. It throws
        /// CommunicationException when the proxy is not connected.
        /// </summary>
        public void SubmitJob(Guid jobId, JobDescription jobConfiguration, JobExecutionInfo jobExecutionInfo)
        {
            SyncPollingEngine.SubmitJob(
                jobId, jobConfiguration, jobExecutionInfo);
        }

        public void CancelJob(Guid jobId)
        {
            SyncPollingEngine.CancelJob(jobId);
        }

        public JobResult[] GetJobResult(Guid[] jobId)
        {
            return SyncPollingEngine.GetJobResult(jobId);
        }

        public Stream GetJobResultStream(Guid jobId)
        {
            return SyncPollingEngine.GetJobResultStream(jobId);
        }

        public void CleanupJobResults(Guid[] jobIds)
        {
            SyncPollingEngine.CleanupJobResults(jobIds);
        }

        public InstalledPlugin[] GetInstalledPlugins()
        {
            return SyncPollingEngine.GetInstalledPlugins();
        }

        public bool IsTerminationRequested()
        {
            return SyncPollingEngine.IsTerminationRequested();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleanup runs once, guarded by disposed. A failing Shutdown is logged, so closing the
        /// channel, aborting the factory and calling RemoveWorker still happen.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Cleanup the managed resources
                    if (pollingEngine != null)
                    {
                        try
                        {
                            pollingEngine.Shutdown();
                        }
                        catch (Exception ex)
                        {
                            log.Warn("Ignoring exception thrown during shutdown", ex);
                        }

                        WCFChannelFactory<IJobExecutionEngine>.SafeCloseProxy(pollingEngine);
                        pollingEngine = null;
                    }

                    if (channelFactory != null)
                    {
                        channelFactory.Abort();
                        channelFactory = null;
                    }

                    if (workerController != null)
                    {
                        workerController.RemoveWorker();
                        workerController = null;
                    }
                }
            }
            // Set on both paths, so the finalizer-style call with disposing false also marks the
            // proxy as finished.
            disposed = true;
        }

        /// <summary>
        /// The named manual-reset event is created before StartWorker, so it already exists when
        /// the worker signals it. It stays set once signalled, so the signal cannot be missed.
        /// </summary>
        private void LaunchWorker()
        {
            if(log.IsDebugEnabled)
                log.Debug("Launching Worker");

            using(var readyEvent = new EventWaitHandle(
                false, EventResetMode.ManualReset, WorkerSynchronizationHelper.GetWorkerServiceWaitHandleName(id.ToString())))
            {
                workerController.StartWorker(
                    WorkerIdentifier, 
                    id.ToString(), 
                    maxConcurrentJobs, 
                    assemblyName,
                    WellKnownLocations.RootDataDirectory);

                //Having sent the StartWorker we need to wait until the worker is ready to receive connections
                while (!readyEvent.WaitOne(10, false)) // wait 10 ms
                {
                }
            }

            // The worker is registered with the controller only once it is ready, which matches
            // the RemoveWorker calls in Dispose and Terminate.
            workerController.AddWorker();
            if(log.IsInfoEnabled)
                log.InfoFormat("worker {0} started in worker process with pid {1}", id, workerController.ProcessId);
        }

        private IJobExecutionEngine SyncPollingEngine
        {
            get
            {
                // Taking the lock orders this check against Connect and Abort, so a caller never
                // sees a channel while the state is changing.
                lock (thisLock)
                {
                    if (state != ProxyState.Connected)
                        throw new CommunicationException(
                            string.Format( CultureInfo.InvariantCulture, "Cannot access the proxy while in state {0}", 
                                           state));

                    return pollingEngine;
                }
            }
        }

        private ChannelFactory<IJobExecutionEngine> CreateJobExecutionEngineChannelFactory()
        {
            // Define the binding for the endpoint.
            System.ServiceModel.Channels.Binding bind1;
            EndpointAddress addr;
            if (workerConfiguration.WorkerType != WorkerType.Http)
            {
                bind1 = new NetNamedPipeBinding("NamedPipeClientBinding");
                addr = new EndpointAddress(string.Format(CultureInfo.InvariantCulture, @"net.pipe://localhost/agent/{0}", id));
            }
            else
            {
                bind1 = new BasicHttpBinding("DefaultHttpBinding");
                addr = new EndpointAddress(string.Format(CultureInfo.InvariantCulture, "https://localhost:{0}/agent/{1}", workerController.Port, id));
            }

            return new ChannelFactory<IJobExecutionEngine>( bind1, addr );
        }

        /// <summary>
        /// Connected is 0 and so is the enum default; the state field is explicitly initialised to
        /// Closed so the first Connect does not return early.
        /// </summary>
        private enum ProxyState
        {
            Connected = 0,
            Closed
        }

    }
}
