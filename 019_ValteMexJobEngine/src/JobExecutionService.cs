/*
 * Hosted as a WCF service inside the worker process, this class forwards each job call to an
 * execution engine built by WorkerExecutionEngineFactory.MakeDefault. Each forwarded call logs a
 * failure as an error and rethrows it with its original stack, so the fault reaches the caller.
 * Shutdown stops the engine and then raises ShutdownRequested so the hosting code can react.
 */
using System;
using System.Linq;
using System.ServiceModel;

using ValteMex.Logging;
using ValteMex.JobEngine.WorkerProcess;
using System.Security.Principal;
using System.IO;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// This class executes in the job process
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true, AutomaticSessionShutdown = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class JobExecutionService : IJobExecutionEngine
    {
        static readonly Log log = new Log();

        /// <summary>
        /// Single instance with Multiple concurrency means one service object and this one engine
        /// serve all client calls at the same time, so the engine must handle concurrent calls.
        /// </summary>
        private IJobExecutionEngine engine;

        public event EventHandler ShutdownRequested;

        public JobExecutionService(int maxConcurrentJobs, string workerSession)
        {
            engine = WorkerExecutionEngineFactory.MakeDefault(maxConcurrentJobs, workerSession);
        }

        #region IWorkerProcess Members

        /// <summary>
        /// The engine is stopped before ShutdownRequested fires, so handlers see an engine that has
        /// already shut down.
        /// </summary>
        public void Shutdown()
        {
            ForceShutdown();
            RaiseShutdownRequested();
        }

        /// <summary>
        /// Because exception details are included in faults, a rethrown exception reaches the
        /// client as a FaultException&lt;ExceptionDetail&gt; that carries its type name.
        /// </summary>
        public void SubmitJob(Guid jobId, JobDescription jobConfiguration, JobExecutionInfo jobExecutionInfo)
        {
            try { engine.SubmitJob(jobId, jobConfiguration, jobExecutionInfo); }
            catch (Exception e) { log.Error("SubmitJob", e); throw; }
        }

        public void CancelJob(Guid jobId)
        {
            try { engine.CancelJob(jobId); }
            catch (Exception e) { log.Error("CancelJob", e); throw; }
        }

        public JobResult[] GetJobResult(Guid[] jobIds)
        {
            try { return engine.GetJobResult(jobIds); }
            catch (Exception e) { log.Error("GetJobResult", e); throw; }
        }

        public Stream GetJobResultStream(Guid jobId)
        {
            try { return engine.GetJobResultStream(jobId); }
            catch (Exception e) { log.Error("GetJobResultStream", e); throw; }
        }

        public void CleanupJobResults(Guid[] jobIds)
        {
            try { engine.CleanupJobResults(jobIds); }
            catch (Exception e) { log.Error("CleanupJobResults", e); throw; }
        }

        public InstalledPlugin[] GetInstalledPlugins()
        {
            throw new InvalidOperationException("This method should never be called for a worker process");
        }

        public bool IsTerminationRequested()
        {
            try { return engine.IsTerminationRequested(); }
            catch (Exception e) { log.Error("RequestsTermination", e); throw; }
        }

        #endregion

        #region Public methods block

        /// <summary>
        /// This stops the engine without raising ShutdownRequested.
        /// </summary>
        public void ForceShutdown()
        {
            engine.Shutdown();
        }

        #endregion

        #region Private methods block

        private void RaiseShutdownRequested()
        {
            if (ShutdownRequested != null)
                ShutdownRequested(this, EventArgs.Empty);
        }

        #endregion
    }
}
