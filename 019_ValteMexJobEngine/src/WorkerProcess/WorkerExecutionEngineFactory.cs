/*
 * Assembles the default worker execution engine from its parts. A volatile result store, a journal
 * of active jobs and a monitor over that journal are shared by the dispatcher and the engine.
 * Plugins come from a "plugins" folder beside the running assembly, and jobs are created
 * in-process by a local factory. The worker process settings section supplies the state byte
 * threshold and the recurring job interleave for the queue manager.
 */
using System;
using System.IO;
using System.Reflection;
using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.JobStates;
using ValteMex.Logging;

namespace ValteMex.JobEngine.WorkerProcess
{
    public static class WorkerExecutionEngineFactory
    {
        private static readonly Log log = new Log();
        public static IJobExecutionEngine MakeDefault(int maxConcurrentJobs, string workerSession)
        {
            using (log.Block())
            {
                VolatileResultStore store = new VolatileResultStore();
                ActiveJobsJournal<ActiveJob> jobs = new ActiveJobsJournal<ActiveJob>();
                JobMonitor monitor = new JobMonitor(jobs);

                // CodeBase is a file URI, so it is converted to a local path before its directory
                // is taken.
                string assemblyPath = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
                string pluginDirectoryPath = Path.Combine(Path.GetDirectoryName(assemblyPath), "plugins");
                PluginStore pluginStore = new PluginStore(pluginDirectoryPath);

                IJobFactory jobFactory = new LocalJobFactory();

                var wps = WorkerProcessSettings.GetSection();
                var stateMgr = new JobStateManager()
                {
                    ThresholdByteLimit = wps.ThresholdStateByteThreshold
                };

                AgentDispatcher agentDispatcher = new AgentDispatcher(store, monitor,
                    jobFactory, maxConcurrentJobs, workerSession, stateMgr);

                PrioritizedJobQueueManager queueManager = new PrioritizedJobQueueManager(WorkerProcessSettings.GetSection().RecurringJobInterleave);

                IJobExecutionEngine invoker = new WorkerExecutionEngine(store, jobs, monitor, agentDispatcher, queueManager, pluginStore);
                return invoker;
            }
        }
    }
}
