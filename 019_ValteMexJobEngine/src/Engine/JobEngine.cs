/*
 * Wraps an inner job execution engine: it checks and prepares jobs before handing them on, passes
 * queries and shutdown through unchanged, and raises the worker monitor's completion and progress
 * events again as its own. Submissions, cancellations, completions and dispatch errors are written
 * to the execution history store, but only when JobExecutionEnabled is set. DeleteOldJobExecutions
 * trims that store by the configured retention under the same switch. Before a job is submitted,
 * plain Windows job credentials and credentials whose data is named EncryptedData are replaced
 * through the credential handler. The constructor subscribes to the dispatcher and the monitor, so
 * their events reach this instance.
 */
using System;
using System.IO;
using ValteMex.Logging;
using ValteMex.JobEngine.Configuration;

namespace ValteMex.JobEngine.Engine
{
    internal class JobEngine : IJobEngine, IJobExecutionEngine
    {
        private static readonly Log log = new Log();

        private ICredentialHandler credentialHandler;
        private IJobExecutionEngine engine;
        private IWorkerMonitor monitor;
        private IJobExecutionHistoryDAL executedJobDAL;
        /// <summary>
        /// Read once in the constructor, so a later change to the setting does not turn history
        /// recording on or off for this instance.
        /// </summary>
        private readonly bool executedJobDALEnabled;


        public event EventHandler<JobCompleteEventArgs> JobComplete;
        public event EventHandler<JobProgressEventArgs> JobProgress;

        public void DeleteOldJobExecutions()
        {
            //check if retention policy is enabled
            if(executedJobDALEnabled)
                executedJobDAL.DeleteJobs(DateTime.UtcNow.Add(-JobEngineSettings.GetSection().JobExecutionRetention));
        }

        #region Constructors

        public JobEngine(ICredentialHandler credentialHandler, IJobExecutionEngine engine, IWorkerMonitor monitor, IJobExecutionHistoryDAL executedJobDAL, IWorkerDispatcher dispatcher)
        {
            if (credentialHandler == null) throw new ArgumentNullException("credentialHandler");
            if (engine == null) throw new ArgumentNullException("engine");
            if (monitor == null) throw new ArgumentNullException("monitor");
            if (executedJobDAL == null) throw new ArgumentNullException("executedJobDAL");

            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            // The dispatcher is not stored; this subscription is its only link to the engine. A
            // dispatch failure therefore reaches listeners through OnDispatchError as an Error
            // completion.
            dispatcher.DispatchError += OnDispatchError;

            this.credentialHandler = credentialHandler;
            this.engine = engine;
            this.executedJobDAL = executedJobDAL;
            this.executedJobDALEnabled = JobEngineSettings.GetSection().JobExecutionEnabled;
            this.monitor = monitor;

            // OnJobCompleted and OnJobProgress raise the monitor's events again, with this engine
            // as the sender.
            this.monitor.JobComplete += this.OnJobCompleted;
            this.monitor.JobProgress += this.OnJobProgress;
        }
        #endregion

        #region IJobEngine Members

        public void Shutdown()
        {
            engine.Shutdown();
        }

        public void SubmitJob(Guid jobId, JobDescription jobConfiguration, JobExecutionInfo jobExecutionInfo)
        {
            if (jobConfiguration == null)
            {
                throw new ArgumentNullException("jobConfiguration");
            }

            if (jobExecutionInfo == null)
            {
                throw new ArgumentNullException("jobExecutionInfo");
            }

            // The Submitted entry is written before the credentials are transformed and the job is
            // handed on, so it exists even if either of those steps throws.
            JobExecutionHistory(jobId, JobState.Submitted);

            JobCredential jc = jobConfiguration.JobCredential;
            // Only a non-empty Windows credential whose user name is still plain is transformed;
            // any other job credential passes through unchanged. The caller's JobDescription is
            // changed in place.
            if (jc != JobCredential.Empty && jc.CredentialType == JobCredentialType.Windows && jc.UserName.SecurityType == SecurityType.Plain)
            {
                jobConfiguration.JobCredential = this.credentialHandler.TransformCredential(jc);
            }

            Credential jobCred = jobConfiguration.Credential;
            if (jobCred != Credential.Empty && jobCred.Data.Name == "EncryptedData")
            {
                jobConfiguration.Credential = credentialHandler.TransformCredential(jobCred);
            }

            engine.SubmitJob(jobId, jobConfiguration, jobExecutionInfo);
        }

        public void CancelJob(Guid jobId)
        {
            // Canceled is recorded before the inner engine is asked to cancel, whatever that call
            // then does.
            JobExecutionHistory(jobId, JobState.Canceled);

            engine.CancelJob(jobId);
        }

        /// <summary>
        /// Gets a job result.
        /// </summary>
        /// <param name="jobId">The job ID.</param>
        /// <returns>A <see cref="JobResult">job result</see>.</returns>
        public JobResult[] GetJobResult(Guid[] jobId)
        {
            return engine.GetJobResult(jobId);
        }

        public Stream GetJobResultStream(Guid jobId)
        {
            return engine.GetJobResultStream(jobId);
        }

        public void CleanupJobResults(Guid[] jobIds)
        {
            engine.CleanupJobResults(jobIds);
        }

        /// <summary>
        /// Gets the list of basic information about the installed plugins.
        /// </summary>
        /// <returns>An array of the available plugin names with basic information: name, description, version.<see cref="InstalledPlugin"/></returns>
        public InstalledPlugin[] GetInstalledPlugins()
        {
            return engine.GetInstalledPlugins();
        }

        public bool IsTerminationRequested()
        {
            return engine.IsTerminationRequested();
        }
        #endregion

        #region Worker monitor event handlers
        private void OnJobCompleted(object sender, JobCompleteEventArgs e)
        {
            // Subscribers are notified first, and the history entry is written afterwards using
            // the state taken from the result.
            if (JobComplete != null)
            {
                JobComplete(this, e);
            }
            JobExecutionHistory(e.Id, e.Result.State);
        }

        private void OnDispatchError(object sender, DispatchErrorEventArgs e)
        {
            // A dispatch failure becomes an Error result that carries the exception message, so
            // listeners handle it the same way as a finished job.
            JobResult result = new JobResult(e.Job.JobId, JobState.Error, e.Error.Message);

            if (JobComplete != null)
            {
                JobComplete(this, new JobCompleteEventArgs(result));
            }

            JobExecutionHistory(e.Job.JobId, JobState.Error);
        }

        private void OnJobProgress(object sender, JobProgressEventArgs e)
        {
            if (JobProgress != null)
            {
                JobProgress(this, e);
            }
        }
        #endregion

        #region Job execution history helpers
        /// <summary>
        /// All history writes go through here, stamped with the current UTC time, and only when
        /// recording is enabled.
        /// </summary>
        void JobExecutionHistory(Guid jobId, JobState state)
        {
            if(executedJobDALEnabled)
                executedJobDAL.AddJob(jobId, state, DateTime.UtcNow);
        }
        #endregion
    }
}
