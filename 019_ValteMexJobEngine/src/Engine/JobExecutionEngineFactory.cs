using System.IO;
using System.Reflection;
using ValteMex.JobEngine.Configuration;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Engine
{
    /// <summary>
    /// Wires together the shared components of one job execution engine.
    /// </summary>
    public static class JobExecutionEngineFactory
    {
        #region Constants
        private static readonly Log log = new Log();
        #endregion

        #region Factory

        public static IJobExecutionEngine MakeJobExecutionEngine()
        {
            using (log.Block())
            {
                // One ActiveJobsJournal instance is shared by the monitor and the engine, so both
                // see the same set of active jobs.
                ActiveJobsJournal<ActiveJobSnapshot> activeJobs = new ActiveJobsJournal<ActiveJobSnapshot>();

                // Create the pipe for WCF in temp for all user to have access, but has to use ValteMex\\JobEngine\\ 
                // folder path so we can easy find the pipe (common for all console app,idsrv will also have to poke 
                // into temp directory for the right pipe)
                string tmpDir = Path.Combine(Path.GetTempPath(), "ValteMex\\JobEngine.v2");
                // Plugins are loaded from a "plugins" folder next to this assembly, not from the
                // current directory.
                string pluginRootDir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "plugins");
                PluginStore pluginStore = new PluginStore(pluginRootDir);

                // The process manager and the WCF proxy factory both get the same tmpDir, so the
                // pipe each one uses lives under one path. The settings section is read again for
                // each value.
                WorkerProcessManager processManager = new WorkerProcessManager(
                    JobEngineSettings.GetSection().MaxWorkerProcess,
                    JobEngineSettings.GetSection().MaxJobThreadsPerWorkerProcess,
                    new WorkerProcessWCFProxyFactory(tmpDir, pluginStore),
                    tmpDir);
                // One result store is shared by the monitor and the engine.
                VolatileResultStore resultStore = new VolatileResultStore();
                WorkerMonitor workerMonitor = new WorkerMonitor(
                    activeJobs,
                    processManager,
                    resultStore,
                    JobEngineSettings.GetSection().JobHungTimeout,
                    JobEngineSettings.GetSection().MaxHungJobs);

                // Construction order follows the dependencies: the process manager comes before
                // the monitor, and the monitor comes before the dispatcher.
                WorkerDispatcher dispatcher = new WorkerDispatcher(workerMonitor, processManager);
                IJobExecutionEngine engine = new JobExecutionEngine(
                    processManager,
                    activeJobs,
                    workerMonitor,
                    dispatcher,
                    pluginStore,
                    resultStore);

                return engine;
            }
        }

        #endregion
    }
}
