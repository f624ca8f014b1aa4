/*
 * Builds a fixed, ordered list of diagnostic tasks and runs them one after another, logging when
 * each starts and finishes. A task that throws is logged and the loop moves on, so one broken
 * check does not stop the others. The serial number task is included only when both test product
 * values are non-empty at the moment the list is built. GetUniqueIdString reads that task's result
 * after Run.
 */
using System;
using System.Collections.Generic;

using ValteMex.Licensing.Analysis.Tasks;
using ValteMex.Logging;

namespace ValteMex.Licensing.Analysis
{
    /// <summary>
    /// Manages all analysis tasks
    /// </summary>
    public class DiagnosticTaskRunner
    {
        /// <summary>
        /// Shared static log for runner-level messages; each task writes to its own log named after
        /// the task.
        /// </summary>
        private static readonly Log log = new Log(typeof(DiagnosticTaskRunner).Name);    

        #region Members
        
        /// <summary>
        /// Tasks in execution order; Run walks this list front to back and GetUniqueIdString
        /// searches it.
        /// </summary>
        private List<TaskBase> tasks = new List<TaskBase>();
        private string testProductName;
        private string testProductVersion;
        
        #endregion

        #region Lifecycke
        
        /// <summary>
        /// The chained parameterless constructor, and so Init, runs before these null checks and
        /// assignments; empty strings pass the checks.
        /// </summary>
        public DiagnosticTaskRunner(string testProductName, string testProductVersion) : this()
        {
            if (testProductName == null)
            {
                throw new ArgumentNullException("testProductName");
            }
            if (testProductVersion == null)
            {
                throw new ArgumentNullException("testProductVersion");
            }
            this.testProductName = testProductName;
            this.testProductVersion = testProductVersion;
        }

        public DiagnosticTaskRunner()
        {
            Init();
        }

        /// <summary>
        /// Appends tasks in the order Run executes them; when present, the serial number task comes
        /// just before the framework task.
        /// </summary>
        private void Init()
        {
            // add all tasks

            tasks.Add(new DiagnosticsVersionTask());
            tasks.Add(new OperationSystemTask());
            tasks.Add(new UacTask());
            tasks.Add(new FipsTask());
            tasks.Add(new DriveTask());
            tasks.Add(new UserTask());
            tasks.Add(new LicenseStoreTask());            
            tasks.Add(new RegistryTask());
            tasks.Add(new EncryptionTask());

            // Both strings must be non-null and non-empty here; otherwise only an info message is
            // written and no serial task is added.
            if (!string.IsNullOrEmpty(testProductName) && !string.IsNullOrEmpty(testProductVersion))
            {
                tasks.Add(new SerialNumberTask(testProductName, testProductVersion));
            }
            else
            {
                log.Info("Skipping Node lock task");
            }
            
            tasks.Add(new FrameworkTask());
        }

        #endregion

        #region Public

        /// <summary>
        /// Runs all analysis tasks
        /// </summary>
        public void Run()
        {
            log.Info("Running tasks...");
            foreach (TaskBase t in tasks)
            {
                log.InfoFormat("Running task '{0}'...", t.TaskName);
                // Catching every exception keeps the remaining tasks running; the finish message
                // is logged even after a failure.
                try
                {
                    t.PerformTask();
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("Exception occurred when executing task {0}", t.TaskName), ex);
                }
                log.DebugFormat("Task '{0}' finished", t.TaskName);
            }
        }

        /// <summary>
        /// Gest unique ID string for current machine.
        /// </summary>
        /// <returns>Unique Id string</returns>
        public string GetUniqueIdString()
        {
            // Null when no serial number task was added; also null if Run has not completed it or
            // it could not form an ID.
            SerialNumberTask task = tasks.Find(o => o is SerialNumberTask) as SerialNumberTask;
            if (task == null)
            {
                return null;
            }
            return task.UniqueIdString;
        }

        #endregion
    }
}
