/*
 * Builds a complete job engine around a given credential handler, creating each collaborator in
 * dependency order and passing it to the next. The journal, plug-in store and worker process
 * manager come first, then the result store and the worker monitor over them, then the dispatcher,
 * and last the execution engine and history DAL that the engine receives. Limits and timeouts are
 * read from the JobEngineSettings section.
 */
using System;
using System.IO;
using ValteMex.JobEngine.Routing;
using ValteMex.Logging;
using System.Reflection;

using ValteMex.JobEngine.Configuration;

namespace ValteMex.JobEngine.Engine
{
    /// <summary>
    /// Simplifies the creation of an IJobEngine instance.  
    /// </summary>
    /// <remarks>
    /// <para>
    /// Creates all IJobEngine dependencies an wires them together.  Creates
    /// default implementations when required.
    /// </para>
    /// </remarks>
	public static class JobEngineFactory
	{
        #region Logging
        private static readonly Log log = new Log();
        #endregion Logging

        /// <summary>
        /// Throws ArgumentNullException when no handler is given; each call builds its own fresh
        /// set of collaborators.
        /// </summary>
        internal static IJobEngine Make(ICredentialHandler credentialHandler)
        {
            if (credentialHandler == null)
                throw new ArgumentNullException("credentialHandler");

            using (log.Block())
            {
                var activeJobsJournal = new ActiveJobsJournal<ActiveJobSnapshot>();

                // The WCF proxy factory and the worker process manager both receive this
                // temp-folder path, so they use one shared data location.
                string sharedDataPath = Path.Combine(Path.GetTempPath(), "ValteMex\\JobEngine.v2");

                // Plug-ins are looked up in a plugins folder beside the executing assembly,
                // whatever the working directory is.
                var pluginStore = new PluginStore(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "plugins"));

                // Jobs run in worker processes only when more than one is allowed; otherwise each
                // plug-in gets its own application domain in this process.
                IWorkerProcessProxyFactory proxyFactory = JobEngineSettings.GetSection().UseWorkerProcessWcfCommunication
                    ? (IWorkerProcessProxyFactory)new WorkerProcessWCFProxyFactory(sharedDataPath, pluginStore)
                    : new WorkerProcessInProcessProxyFactory(pluginStore);

                var workerProcessManager = new WorkerProcessManager(
                    JobEngineSettings.GetSection().MaxWorkerProcess,
                    JobEngineSettings.GetSection().MaxJobThreadsPerWorkerProcess,
                    proxyFactory,
                    sharedDataPath);

                var resultStore = new VolatileResultStore();

                // The monitor and the execution engine receive the same journal, manager and
                // result store instances, so state recorded by one is visible to the other.
                var workerMonitor = new WorkerMonitor(
                    activeJobsJournal,
                    workerProcessManager,
                    resultStore,
                    JobEngineSettings.GetSection().JobHungTimeout,
                    JobEngineSettings.GetSection().MaxHungJobs);

                var dispatcher = new WorkerDispatcher(
                    workerMonitor,
                    workerProcessManager);

                var jobEngineExecutionEngine = new JobExecutionEngine(workerProcessManager, activeJobsJournal, workerMonitor, dispatcher, pluginStore, resultStore);

                var jobEngineHistoryDal = new JobExecutionHistoryDAL();

                var jobEngine = new JobEngine(credentialHandler, jobEngineExecutionEngine, workerMonitor, jobEngineHistoryDal, dispatcher);
                return jobEngine;
            }
        }
    }
}
