/*
 * Hosts a job execution engine in a separate AppDomain inside the current process rather than in a
 * separate worker process. Unless a test engine is supplied, the constructor builds a
 * shadow-copying AppDomain rooted at the plugin's folder, installs assembly resolvers there and
 * creates a CrossDomainJobExecutionEngine in it. Job data crosses the boundary as XML strings that
 * are serialized and deserialized on this side. Terminate shuts the engine down, unloads the
 * domain with retries and clears the shadow-copy cache, while Connect and Abort do nothing because
 * there is no channel.
 */
using System;
using System.Configuration;
using ValteMex.AssemblyResolver;
using ValteMex.JobEngine.Configuration;

using ValteMex.JobEngine.WorkerProcess;
using ValteMex.JobEngine.ServiceProcess;
using ValteMex.JobEngine.Serialization;
using ValteMex.JobEngine.Diagnostics;
using ValteMex.JobEngine.IO;
using ValteMex.Logging;
using System.IO;
using System.Reflection;
using System.Threading;

namespace ValteMex.JobEngine.Engine
{
    [CLSCompliant(false)]
    class WorkerProcessInProcessProxy : WorkerProcessProxyBase, IWorkerProcessProxyWithShadowCacheCleanup
	{
		private static readonly Log log = new Log();

		private bool disposed = false;
		private readonly Guid id;
        /// <summary>
        /// Shared by all instances and incremented with Interlocked, so each proxy gets a distinct
        /// number; the third proxy created gets 3, giving identifier ip-3.
        /// </summary>
        private static int workerIdCounter = 0;
        private readonly int workerId;
		private readonly ICrossDomainJobExecutionEngine executionEngine;
        private readonly IPluginStore pluginStore;
        private readonly string assemblyName;
	    private readonly ServiceOperationMode operationMode;

        public Action<AppDomain> CallbackOnErrorAppDomainUnload { get; set; }

        public WorkerProcessInProcessProxy(int maxConcurrentJobs, string assemblyName, ServiceOperationMode operationMode, IPluginStore pluginStore) 
            : this(maxConcurrentJobs, assemblyName, operationMode, pluginStore, null)
        {
            
        }

        public WorkerProcessInProcessProxy(int maxConcurrentJobs, string assemblyName, ServiceOperationMode operationMode, IPluginStore pluginStore, 
                ICrossDomainJobExecutionEngine testEngine)
        {
            workerId = Interlocked.Increment(ref workerIdCounter);
            id = Guid.NewGuid();
            this.assemblyName = assemblyName;
            this.operationMode = operationMode;
            this.pluginStore = pluginStore;
			// A supplied test engine replaces the real one, and in that case no AppDomain is
			// created.
			executionEngine = testEngine ?? CreateExecutionEngine(maxConcurrentJobs, id.ToString(), operationMode);
		}

        #region Overrides

        /// <summary>
        /// Passed to WellKnownLocations.GetWorkerShadowCopyCache, so it determines the shadow-copy
        /// folder of this worker's domain.
        /// </summary>
        protected override string WorkerIdentifier
        {
            get { return "ip-" + workerId; }
        }

        protected override Log Log
        {
            get { return log; }
        }

        #endregion

        public void Shutdown()
		{
			executionEngine.Shutdown();
		}

		public void SubmitJob(Guid jobId, JobDescription jobConfiguration, JobExecutionInfo jobExecutionInfo)
		{
		    // Both objects are sent as XML strings, so only strings cross the AppDomain boundary.
		    executionEngine.SubmitJob(jobId, SerializationHelper<JobDescription>.ToXmlString(jobConfiguration), SerializationHelper<JobExecutionInfo>.ToXmlString(jobExecutionInfo));
		}

		public void CancelJob(Guid jobId)
		{
			executionEngine.CancelJob(jobId);
		}

		public JobResult[] GetJobResult(Guid[] jobId)
		{
			// The engine returns all requested results as a single XML string, which is
			// deserialized into the array here.
			string jobResult = executionEngine.GetJobResult(jobId);
			return SerializationHelper<JobResult[]>.FromXml(jobResult);
		}

		/// <summary>
		/// The stream is copied into this domain by the worker domain's side: under Mono a Read
		/// across the domain boundary does not carry the bytes back, while a Write does.
		/// </summary>
		public Stream GetJobResultStream(Guid jobId)
		{
			Stream workerStream = executionEngine.GetJobResultStream(jobId);
			if (workerStream == null)
			{
				return null;
			}

			// The whole result is buffered in memory; the worker-side stream is disposed after
			// copying, and the copy is rewound so callers read from the start.
			var stream = new MemoryStream();
			using (workerStream)
			{
				workerStream.CopyTo(stream);
			}
			stream.Position = 0;
			return stream;
		}

		public void CleanupJobResults(Guid[] jobIds)
		{
			executionEngine.CleanupJobResults(jobIds);
		}

		public InstalledPlugin[] GetInstalledPlugins()
		{
			string plugins = executionEngine.GetInstalledPlugins();
		    return SerializationHelper<InstalledPlugin[]>.FromXml(plugins);
		}

		public bool IsTerminationRequested()
		{
			return executionEngine.IsTerminationRequested();
		}

		public Guid Id
		{
			get { return id; }
		}

		public void Connect() {}

		public void Abort()
		{
		}

		/// <summary>
		/// Shutdown errors are logged and ignored so that unloading and cache cleanup still run.
		/// </summary>
		public void Terminate()
		{
            if (executionEngine != null)
            {
                try
                {
                    executionEngine.Shutdown();
                }
                catch (Exception ex)
                {
                    log.WarnFormat("Ignoring exception thrown during termination of in-process worker {0}. {1}", Id, ex);
                }
            }
		    UnloadAppDomain();
            ClearShadowCopyCache();
		}

        private void UnloadAppDomain()
        {
            // AD unloading fails if shutdown has not completed.  Retry unloading 5 times then continue
            int unloadAttempts = 0;
            // unloadAttempts is 1 on the first pass, so the sleep is skipped then; passes 2 to 5
            // sleep first, adding up to 800 ms. An already-unloaded domain counts as success, and
            // after the fifth failure the method returns without throwing.
            while (unloadAttempts++ < 5)
            {
                if (unloadAttempts > 1) Thread.Sleep(200);
                try
                {
                    AppDomain.Unload(workerAppDomain);
                    return;
                }
                catch (AppDomainUnloadedException)
                {
                    return;
                }
                catch (CannotUnloadAppDomainException e)
                {
                    if (unloadAttempts == 5)
                    {
                        log.DebugFormat("Error unloading in-process worker application domain for worker {0}. Will continue trying in background. {1}", Id, e);
                        if (CallbackOnErrorAppDomainUnload != null) CallbackOnErrorAppDomainUnload(workerAppDomain);
                    }
                }
            }
        }

        private AppDomain workerAppDomain;

        /// <summary>
        /// Order matters here: the domain must exist before resolvers are created in it, and the
        /// resolvers must be set up before CreateExecutionEngine loads the engine type into it.
        /// </summary>
        private void CreateWorkerAppDomain()
        {
            PluginInfo plugin = pluginStore.FindPlugin(assemblyName);
            string shadowCopyCache = WellKnownLocations.GetWorkerShadowCopyCache(WorkerIdentifier);

            AppDomainSetup workerAppDomainSetup = new AppDomainSetup();
            workerAppDomainSetup.ApplicationBase = plugin.RootPath;
            // Shadow copies are stored under CachePath and ApplicationName, so the fresh Guid
            // gives each domain its own folder even for the same plugin.
            workerAppDomainSetup.ApplicationName = string.Format("{0}-{1}", plugin.Name, Guid.NewGuid());
            workerAppDomainSetup.CachePath = shadowCopyCache;
            workerAppDomainSetup.ShadowCopyFiles = "true";
            workerAppDomainSetup.PrivateBinPath = "JobEngineBindings";

            // The plugin's configuration is expected in its root as the assembly name plus
            // ".dll.config"; assembly Foo gives Foo.dll.config.
            string appDomainConfigPath = Path.Combine(plugin.RootPath, plugin.AssemblyName + ".dll.config");
            workerAppDomainSetup.ConfigurationFile = appDomainConfigPath;

            log.InfoFormat("Configuration file for application domain: {0}", appDomainConfigPath);

            string workerAppDomainName = string.Format("sandbox-{0}", plugin.Name);
            workerAppDomain = AppDomain.CreateDomain(workerAppDomainName, null, workerAppDomainSetup);

            if (JobEngineSettings.GetSection().UseGlobalAssemblyResolver)
            {
                // The global resolver serves the engine's own assemblies, which the plug-in folder
                // does not hold.
                var globalResolver = (ValteMexAssemblyResolver)workerAppDomain.CreateInstanceFromAndUnwrap(
                    typeof(ValteMexAssemblyResolver).Assembly.CodeBase,
                    typeof(ValteMexAssemblyResolver).FullName,
                    false,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance,
                    null,
                    new object[] { new[] { Path.GetDirectoryName(typeof(AssemblyResolver).Assembly.Location) } },
                    null, null);
                globalResolver.AttachToOwnApplicationDomain();
            }

            // Created inside the worker domain and used here through a proxy; it receives the
            // operation mode as an int.
            var resolver = (AssemblyResolver)workerAppDomain.CreateInstanceFromAndUnwrap(
                typeof(AssemblyResolver).Assembly.CodeBase,
                typeof(AssemblyResolver).FullName,
                false,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance,
                null,
                new object[] { (int)operationMode },
                null, null);

            // The sanitizer runs unless the JobEngineDisableAssemblySanitizer app setting is
            // exactly "true".
            if (ConfigurationManager.AppSettings["JobEngineDisableAssemblySanitizer"] != "true")
                resolver.SanitizeAppDomain();
            resolver.SetJobEngineAssemblyPath(typeof(AssemblyResolver).Assembly.Location);

            if (!string.IsNullOrWhiteSpace(plugin.AssemblyResolvePath))
            {
                log.DebugFormat("Adding assembly resolve path for plugin {0}: {1}", plugin.Name, plugin.AssemblyResolvePath);
                resolver.AddResolvePath(plugin.AssemblyResolvePath);
            }
        }

        /// <summary>
        /// Sets workerAppDomain as a side effect, which Terminate later unloads. The engine is
        /// constructed inside that domain with the job limit, the proxy Guid as the session string,
        /// and the operation mode.
        /// </summary>
        private ICrossDomainJobExecutionEngine CreateExecutionEngine(int maxConcurrentJobs, string workerSession, ServiceOperationMode operationMode)
        {
            CreateWorkerAppDomain();
            ICrossDomainJobExecutionEngine jobEngine = (CrossDomainJobExecutionEngine)workerAppDomain.CreateInstanceFromAndUnwrap(
                typeof(CrossDomainJobExecutionEngine).Assembly.CodeBase,
                typeof(CrossDomainJobExecutionEngine).FullName,
                false,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance,
                null,
                new object[] { maxConcurrentJobs, workerSession, operationMode },
                null, null);

            
            return jobEngine;
        }

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		// Protected implementation of Dispose pattern.
		private void Dispose(bool disposing)
		{
			// Terminate runs only on the disposing path; the finalizer passes false, so it only
			// marks the instance disposed and leaves the domain loaded.
			if (!disposed)
			{
				if (disposing)
				{
					Terminate();
				}
				// Indicate that the instance has been disposed.
				disposed = true;
			}
		}


		~WorkerProcessInProcessProxy()
		{
			Dispose(false);
		}

		#endregion
	}
}
