/*
 * Runs inside a worker process and exposes a WCF named-pipe endpoint through which the engine
 * process starts workers. Each worker runs as a WorkerAppDomainHost in its own sandbox AppDomain;
 * the service tracks the hosts and their domains under two locks. Start must run before Stop,
 * because Stop closes the host that Start creates. Once a worker asks to shut down, its domain is
 * unloaded. When no workers are left, or when Stop is called directly, all workers are stopped,
 * the endpoint is closed and ShutdownRequested is raised.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Threading;
using ValteMex.JobEngine.AgentSupport;
using ValteMex.JobEngine.IO;
using ValteMex.Logging;
using ValteMex.JobEngine.ServiceProcess;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;

namespace ValteMex.JobEngine.WorkerProcess
{
    /// <summary>
    /// A single instance with ConcurrencyMode.Multiple means that calls from the engine can run at
    /// the same time on different threads, which is why the worker list and the domain map are
    /// guarded by locks.
    /// </summary>
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.Single,
        IncludeExceptionDetailInFaults = true,
        AutomaticSessionShutdown = false,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class WorkerControllerService : MarshalByRefObject, IWorkerControllerService
    {
        private static readonly Log log = new Log();
        /// <summary>
        /// Used both in the name of the wait handle that the engine waits on and in the pipe URI,
        /// so it must match what the engine process uses.
        /// </summary>
        private readonly string processId;
        private readonly int enginePid;
        private readonly ServiceOperationMode operationMode;
        /// <summary>
        /// Guards workers and stopped.
        /// </summary>
        private readonly object syncRoot = new object();
        private readonly List<WorkerAppDomainHost> workers = new List<WorkerAppDomainHost>();
        /// <summary>
        /// A separate lock for workerAppDomains, so that UnloadAppDomain can run without holding
        /// syncRoot; where both locks are taken, syncRoot is always taken first.
        /// </summary>
        private readonly object appDomainsSyncRoot = new object();
        private readonly Dictionary<string, AppDomain> workerAppDomains = new Dictionary<string, AppDomain>();
        /// <summary>
        /// Retries unloads in the background for domains that still fail after the inline attempts
        /// in UnloadAppDomain; the domain's FriendlyName labels it in the log.
        /// </summary>
        private readonly DelayedOperationExecutor<AppDomain> appDomainUnloadExecutor;
        private readonly IJobEngineFileLocator _jobEngineFileLocator;
        /// <summary>
        /// Stays null until Start runs.
        /// </summary>
        private ServiceHost serviceHost;
        /// <summary>
        /// Set to true by StopAllWorkers; after that, StartWorker refuses new workers.
        /// </summary>
        private bool stopped;
               

        public WorkerControllerService(string processId, int enginePid, ServiceOperationMode operationMode, IJobEngineFileLocator fileLocator)
        {
            if (fileLocator == null) throw new ArgumentNullException("fileLocator");
            _jobEngineFileLocator = fileLocator;

            this.processId = processId;
            this.enginePid = enginePid;
            this.operationMode = operationMode;
            this.appDomainUnloadExecutor = new DelayedOperationExecutor<AppDomain>("UnloadAppDomain", log, AppDomain.Unload,
                x => x.FriendlyName);
        }

        /// <summary>
        /// Raised when all workers have been shutdown and the worker process should shutdown.
        /// </summary>
        public event EventHandler ShutdownRequested;

        /// <summary>
        /// Open communication channel so that external code can invoke
        /// commands on the contained WCF service.  
        /// </summary>
        public void Start(ManualResetEvent shutdownEvent)
        {
            // The named wait handle must already exist, created by the engine process, or
            // OpenExisting throws. It is disposed only after Set at the end of the block.
            using (var workerProcessWaitHandle = EventWaitHandle.OpenExisting(WorkerSynchronizationHelper.GetWorkerProcessWaitHandleName(this.processId)))
            {
                // Monitor the JobEngine process. We need to shutdown when the JobEngine process is terminated.
                var monitorThread = new Thread(StartEngineProcessMonitor);
                monitorThread.Start(new EngineMonitorData(this.enginePid, shutdownEvent));

                // Bindings and settings are read from this executable's own config file.
                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var serviceModelGroup = ServiceModelSectionGroup.GetSectionGroup(config);
                var appSettings = config.GetSection("appSettings") as AppSettingsSection;

                // default behavior is OS dependent
                if (appSettings != null && appSettings.Settings["SecurityProtocols"] != null)
                {
                    string protocols = appSettings.Settings["SecurityProtocols"].Value;
                    if (!string.IsNullOrEmpty(protocols))
                    {
                        log.InfoFormat("Security protocols set to: {0}", protocols);
                        SetAppDomainSecurityProtocols(protocols);
                    }
                }


                // Uses the first configured netNamedPipeBinding element, so the config must
                // declare at least one.
                var bindingCfgElement = serviceModelGroup.Bindings["netNamedPipeBinding"].ConfiguredBindings[0];
                var netNamedPipeBinding = new NetNamedPipeBinding();
                bindingCfgElement.ApplyConfiguration(netNamedPipeBinding);
                string uri = string.Format(CultureInfo.InvariantCulture, "net.pipe://localhost/worker/{0}", this.processId);

                log.InfoFormat("Opening WCF endpoint for worker controller service: {0}", uri);

                // Passing the instance rather than a type is what lets the single-instance mode
                // serve every call with this object and its state.
                serviceHost = new ServiceHost(this);
                serviceHost.AddServiceEndpoint(typeof(IWorkerControllerService), netNamedPipeBinding, uri);
                serviceHost.Open();

                // Signal the worker process's EventWaitHandle so that the JobEngine
                // control process stops blocking and moves on to it's next action.
                workerProcessWaitHandle.Set();
            }
        }

        /// <summary>
        /// The order matters: workers are stopped while the endpoint can still carry their
        /// callbacks, and shutdown is signalled only after the host is closed. This is also reached
        /// from the worker shutdown callback, while syncRoot is already held; the lock is
        /// re-entrant.
        /// </summary>
        public void Stop()
        {
            log.Info("Shutting down worker controller service");
            this.StopAllWorkers();
            // At this point we're done processing commands from the job engine, so close the WCF endpoint
            this.serviceHost.Close();
            log.Info("service host closed");
            // Let the runner or ServiceProcess let us know we're shutting down
            RaiseShutdownRequested();
        }

        /// <summary>
        /// Starts from SystemDefault (zero) and ORs in a flag for each token found by a
        /// case-sensitive substring test. For example, "TLS11,TLS12" gives Tls11 | Tls12, while
        /// "tls12" matches nothing and leaves SystemDefault. The result applies to the whole
        /// process through ServicePointManager.
        /// </summary>
        private void SetAppDomainSecurityProtocols(string protocols)
        {
            SecurityProtocolType newSecurityProtocol = SecurityProtocolType.SystemDefault;
            if (protocols.Contains("SSL3")) newSecurityProtocol |= SecurityProtocolType.Ssl3;
            if (protocols.Contains("TLS10")) newSecurityProtocol |= SecurityProtocolType.Tls;
            if (protocols.Contains("TLS11")) newSecurityProtocol |= SecurityProtocolType.Tls11;
            if (protocols.Contains("TLS12")) newSecurityProtocol |= SecurityProtocolType.Tls12;

            ServicePointManager.SecurityProtocol = newSecurityProtocol;
        }

        public void StartWorker(string workerId, string workerSessionId, int maxConcurrentJobs, string assemblyName, string rootDataDirectory)
        {
            try
            {
                log.InfoFormat("Starting worker. workerId: {0}, sorkerSession: {1}, maxConcurrentJobs: {2}, assemblyName: {3}, rootDataDirectory: {4}",
                    workerId, workerSessionId, maxConcurrentJobs, assemblyName, rootDataDirectory);

                // The whole start runs under syncRoot, so it cannot interleave with
                // StopAllWorkers, and a worker cannot be added after stopped is set.
                lock (this.syncRoot)
                {
                    if (this.stopped)
                        throw new WorkerShuttingDownException(Process.GetCurrentProcess().Id);

                    var workerDomain = CreateWorkerAppDomain(workerId, assemblyName);

                    // This call is expensive, with good reason :) It loads things into the app domain.
                    WorkerAppDomainHost worker = (WorkerAppDomainHost)workerDomain.CreateInstanceFromAndUnwrap(
                        typeof(WorkerAppDomainHost).Assembly.CodeBase, // fully qualified path of containing assembly
                        typeof(WorkerAppDomainHost).FullName,          // fully qualified type name
                        false,
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance,
                        null, // user's default binder
                        null, // no arguments
                        null,
                        null,
                        null);

                    var pathprefixToRemove = Assembly.GetEntryAssembly().Location + ".config";

                    var FileToSearch = new FileInfo(pathprefixToRemove).Name;
                    var initialDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                    // The locator searches from the executable's directory; when it returns null,
                    // the engine's own config path is passed as the fallback.
                    string file = _jobEngineFileLocator.LocateFile(initialDirectory, FileToSearch);

                    // This handler removes the worker and unloads its domain when the worker asks
                    // to shut down.
                    worker.ShutdownRequested += WorkerEngineOnShutdownRequested;
                    worker.Start(workerSessionId, maxConcurrentJobs, pathprefixToRemove, file ?? pathprefixToRemove,
                        assemblyName, rootDataDirectory);
                    workers.Add(worker);

                    lock (this.appDomainsSyncRoot)
                    {
                        // Keyed by the id the worker reports, which is the same id that the
                        // shutdown callback later passes to UnloadAppDomain.
                        this.workerAppDomains[worker.Id] = workerDomain;
                    }

                }
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown, so the engine still receives it as a
                // fault.
                log.Fatal("Exception caught", ex);
                throw;
            }
             
        }

        private void WorkerEngineOnShutdownRequested(object sender, EventArgs eventArgs)
        {
            WorkerAppDomainHost workerEngine = sender as WorkerAppDomainHost;
            if (workerEngine == null)
            {
                log.ErrorFormat("Received OnShutdownRequested event from invalid sender. Expected WorkerAppDomainHost but received {0}",
                    sender.GetType().FullName);
                return;
            }

            // This callback comes in from a WCF channel, and there are possibilities for getting into a deadlock here so we fix it by:
            // a) Returning quickly to the WCF client so it can unblock
            // b) Starting a new thread which waits to synchronize
            // c) Doing the dangerous thing we need to do - shutting down.
            ThreadPool.QueueUserWorkItem(x =>
            {
                // This runs on a pool thread, so the WCF call that raised the event has already
                // returned.
                log.DebugFormat("Shutting down worker {0}", workerEngine.Id);
                // The worker is removed while its domain is still loaded, and the domain is unloaded
                // outside the lock, so a slow unload does not block StartWorker.
                lock (this.syncRoot)
                {
                    workers.Remove(workerEngine);
                }
                // The domain is unloaded outside syncRoot, so a slow unload with retries does not
                // block StartWorker or StopAllWorkers.
                UnloadAppDomain(workerEngine.Id);
                lock (this.syncRoot)
                {
                    // The count is checked in a second lock, so a worker started between the
                    // removal and this check keeps the process running.
                    if (workers.Count == 0)
                    {
                        Stop();
                    }
                }
            });
        }

        /// <summary>
        /// Sets stopped before stopping any worker. A failure on one worker is logged and not
        /// rethrown, so the remaining workers are still stopped.
        /// </summary>
        private void StopAllWorkers()
        {
            lock (this.syncRoot)
            {
                stopped = true;
                foreach (var worker in workers)
                {
                    try
                    {
                        worker.Stop();
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            // Reading worker.Id crosses into the worker's domain and can itself
                            // throw, which the inner catch below handles by logging without the
                            // id.
                            log.ErrorFormat("Error stopping worker {0}. {1}", worker.Id, ex);
                        }
                        catch (Exception)
                        {
                            log.ErrorFormat("Error stopping worker and unable to get it's ID. It's probably already gone. {0}", ex);
                        }
                    }
                }
            }
        }

        private void UnloadAppDomain(string workerEngineId)
        {
            log.DebugFormat("Unloading application domain for worker {0}", workerEngineId);

            AppDomain appDomain;
            lock (this.appDomainsSyncRoot)
            {
                // A missing entry means an earlier call already took this domain out of the map,
                // whether it was unloaded or handed to the background executor.
                if (!this.workerAppDomains.TryGetValue(workerEngineId, out appDomain))
                {
                    log.WarnFormat(
                        "Application domain for worker {0} was not found when trying to unload it.", workerEngineId);
                    return; // if the appdomain wasn't found, that's because we tried and failed already.
                }

                // Removing the entry before unloading makes a second call for the same id return
                // early instead of unloading twice.
                this.workerAppDomains.Remove(workerEngineId);
            }

            int tries = 0;

            // There are at most five attempts, with a 200 ms sleep before each retry, so up to 800
            // ms of waiting. After the fifth failure, tries is 5, the domain is queued for
            // background retry, and the loop condition 5 < 5 ends the loop.
            while (tries++ < 5)
            {
                if (tries > 1) Thread.Sleep(200);

                try
                {
                    AppDomain.Unload(appDomain);
                    return;
                }
                catch (AppDomainUnloadedException)
                {
                    // A domain that is already unloaded counts as done.
                    return;
                }
                catch (CannotUnloadAppDomainException ex)
                {
                    if (tries == 5)
                    {
                        log.ErrorFormat(
                            "Error unloading worker application domain for worker {0}. Will continue trying in background. {1}",
                            workerEngineId, ex);
                        this.appDomainUnloadExecutor.AddItemForProcessing(appDomain);
                    }
                }
            }
        }

        private void RaiseShutdownRequested()
        {
            if (ShutdownRequested != null)
                ShutdownRequested(this, EventArgs.Empty);
        }

        /// <summary>
        /// Builds a sandbox domain for one plugin: it finds the plugin by assembly name, sets the
        /// domain's base, config and shadow-copy cache, then creates an AssemblyResolver inside it
        /// and configures it. The domain is returned before any worker is loaded into it.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2124:WrapVulnerableFinallyClausesInOuterTry", Justification = "Rule description makes no sense")]
        private AppDomain CreateWorkerAppDomain(string workerId, string assemblyName)
        {
            //This configuration cannot be specified inside the config file because it is different for every worker.
            string pluginFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "plugins");
            log.Info(pluginFolder);

            IPluginStore pluginStore = new PluginStore(pluginFolder);

            // In AgentPlugin mode, a custom plugin locator is used and the shared shadow-copy root
            // is changed. This must happen before GetWorkerShadowCopyCache below, which builds the
            // worker's cache path.
            if (this.operationMode == ServiceOperationMode.AgentPlugin)
            {
                var pluginLocator = new PluginLocator();
                pluginStore.SetCustomPluginLocator(pluginLocator.GetPlugins);
                WellKnownLocations.ShadowCopyCacheRoot = Path.Combine(
                     Path.GetTempPath(),
                     @"ValteMex\JobEngine.v2.agent");
            }

            var pluginInfo = pluginStore.FindPlugin(assemblyName);
            
            string workerCachePath = WellKnownLocations.GetWorkerShadowCopyCache(workerId);

            // The Guid keeps every domain's application name unique. With shadow copying,
            // assemblies load from copies in the per-worker cache rather than from the plugin
            // folder.
            var setupInfo = new AppDomainSetup()
            {
                ApplicationBase = pluginInfo.RootPath,
                ApplicationName = string.Format("{0}-{1}", pluginInfo.Name, Guid.NewGuid()),
                CachePath = workerCachePath,
                ShadowCopyFiles = "true",
                PrivateBinPath = "JobEngineBindings",
            };

            // If there is an app.config file in this folder that should be used for the plugin,
            // specify its location here.
            var pluginConfigFile = Path.Combine(pluginInfo.RootPath, pluginInfo.AssemblyName + ".dll.config");
            // For an assembly named Foo, this is Foo.dll.config in the plugin's root folder.
            setupInfo.ConfigurationFile = pluginConfigFile;            

            string appDomainName = string.Format("sandbox-{0}", pluginInfo.Name);
            AppDomain domain = AppDomain.CreateDomain(appDomainName, null, setupInfo);

            // The resolver is created inside the new domain, and operationMode is passed to its
            // constructor as an int.
            AssemblyResolver assemblyResolver = (AssemblyResolver)domain.CreateInstanceFromAndUnwrap(
                typeof(AssemblyResolver).Assembly.CodeBase,
                typeof(AssemblyResolver).FullName,
                false,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance,
                null, // user's default binder
                new object[] {(int)operationMode}, //Constructor arguments
                null, // no culture
                null); //Activation Attributes



            // Sanitizing is skipped only when this process's app setting is exactly "true"; any
            // other value, or no value, keeps it.
            if (System.Configuration.ConfigurationManager.AppSettings["JobEngineDisableAssemblySanitizer"] != "true")
                assemblyResolver.SanitizeAppDomain();
            // Tells the resolver where the engine's own assembly is on disk.
            assemblyResolver.SetJobEngineAssemblyPath(typeof(AssemblyResolver).Assembly.Location);

            // If there is an additional assembly resolve path, add it to the assembly resolver
            // so that we can allow dependent assemblies to be located there.
            if (!String.IsNullOrWhiteSpace(pluginInfo.AssemblyResolvePath))
            {
                log.DebugFormat("Adding assembly resolve path for plugin {0}: {1}", pluginInfo.Name, pluginInfo.AssemblyResolvePath);
                assemblyResolver.AddResolvePath(pluginInfo.AssemblyResolvePath);
            }

            return domain;
        }
        /// <summary>
        /// Intern data to monitor JobEngine process.
        /// </summary>
        private class EngineMonitorData
        {
            /// <summary>
            /// Bundles the engine pid and the shutdown event, because a thread start takes only one
            /// state object.
            /// </summary>
            private readonly int enginePid;
            private readonly EventWaitHandle shutdownEvent;

            public EngineMonitorData(int enginePid, EventWaitHandle shutdownEvent)
            {
                this.enginePid = enginePid;
                this.shutdownEvent = shutdownEvent;
            }

            public int EnginePid
            {
                get { return this.enginePid; }
            }

            public EventWaitHandle ShutdownEvent
            {
                get { return this.shutdownEvent; }
            }
        }

        private void StartEngineProcessMonitor(object state)
        {
            // The cast relies on Start always passing an EngineMonitorData as the thread state.
            EngineMonitorData data = (EngineMonitorData)state;
            ParentEngineMonitor.CheckEngineProcess(data.EnginePid, data.ShutdownEvent);
        }
    }
}
