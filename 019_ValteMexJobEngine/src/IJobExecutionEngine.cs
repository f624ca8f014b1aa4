/*
 * Exposed as a WCF service contract. A job is keyed by the Guid passed to SubmitJob, and
 * CancelJob, GetJobResult, GetJobResultStream and CleanupJobResults take that same id.
 * GetJobResult and CleanupJobResults take arrays, so one call can cover several jobs.
 */
using System;
using System.IO;
using System.ServiceModel;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Runs submitted jobs and reports their results; served by the engine and by each worker.
    /// </summary>
    [ServiceContract(Name = "JobExecutionEngine", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public interface IJobExecutionEngine
    {
        [OperationContract]
        void Shutdown();

        [OperationContract]
        void SubmitJob(Guid jobId, JobDescription jobConfiguration, JobExecutionInfo jobExecutionInfo);

        [OperationContract]
        void CancelJob(Guid jobId);

        [OperationContract]
        JobResult[] GetJobResult(Guid[] jobId);

        [OperationContract]
        Stream GetJobResultStream(Guid jobId);

        [OperationContract]
        void CleanupJobResults(Guid[] jobIds);

        [OperationContract]
        InstalledPlugin[] GetInstalledPlugins();

        /// <summary>
        /// Lets the caller ask whether a termination was requested, for example through
        /// IJobExecutionHost.RequestTermination.
        /// </summary>
        [OperationContract]
        bool IsTerminationRequested();
    }
}
