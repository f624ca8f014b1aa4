/*
 * Exposed as a WCF service contract. Clients can catch a typed FaultException only for the detail
 * types listed on an operation. Scheduled jobs are added, updated and removed by the Guid that
 * AddJob returns. Execution engines are identified by URI, and policies travel as XML elements and
 * are named by a string id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Xml;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// The job engine's service contract: scheduled jobs, their results, execution engines and
    /// policies.
    /// </summary>
    [ServiceContract(Name = "JobScheduler", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public interface IJobScheduler
    {
        /// <summary>
        /// Returns the new job's id, which RemoveJob, RemoveJobs and UpdateJob take; it declares
        /// the widest set of faults in the contract, along with UpdateJob.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(InvalidScheduledJobFault))]
        [FaultContract(typeof(MissingPluginFault))]
        [FaultContract(typeof(JobEngineConnectionFault))]
        Guid AddJob(ScheduledJob jobConfiguration);

        [OperationContract]
        [FaultContract(typeof(JobNotFoundFault))]
        [FaultContract(typeof(JobEngineConnectionFault))]
        void RemoveJob(Guid jobId);

        /// <summary>
        /// Batch form of RemoveJob with the same two fault types.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(JobNotFoundFault))]
        [FaultContract(typeof(JobEngineConnectionFault))]
        void RemoveJobs(Guid[] jobIds);

        [OperationContract]
        [FaultContract(typeof(InvalidScheduledJobFault))]
        [FaultContract(typeof(MissingPluginFault))]
        [FaultContract(typeof(JobNotFoundFault))]
        [FaultContract(typeof(JobEngineConnectionFault))]
        void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately);

        [OperationContract]
        void Clear(string productNamespace);

        /// <summary>
        /// RSA public key, as XML, that job credentials are encrypted with.
        /// </summary>
        [OperationContract]
        string GetPublicKey();

        [OperationContract]
        ScheduledJobInfo[] EnumerateScheduledJobs();

        /// <summary>
        /// The engine's initial enabled state is given here; SuspendExecutionEngine,
        /// ResumeExecutionEngine and RemoveExecutionEngine identify it by the same URI.
        /// </summary>
        [OperationContract]
        void AddExecutionEngine(Uri executionEngineUri, bool enabled);

        [OperationContract]
        void RemoveExecutionEngine(Uri executionEngineUri);

        /// <summary>
        /// Returns one ExecutionEngineInfo per engine, with its URI and enabled flag.
        /// </summary>
        [OperationContract]
        IList<ExecutionEngineInfo> EnumerateExecutionEngines();

        [OperationContract]
        void SuspendExecutionEngine(Uri executionEngineUri);

        [OperationContract]
        void ResumeExecutionEngine(Uri executionEngineUri);

        [OperationContract]
        bool ExecutionEngineExists(Uri executionEngineUri);

        /// <summary>
        /// The policy is passed as a raw XmlElement, while RemovePolicy and PolicyExists name it
        /// only by a string id.
        /// </summary>
        [OperationContract]
        void AddPolicy(XmlElement policy);

        [OperationContract]
        void RemovePolicy(string policyId);

        [OperationContract]
        void UpdatePolicy(XmlElement policy);

        [OperationContract]
        IList<XmlElement> EnumeratePolicies();

        [OperationContract]
        bool PolicyExists(string policyId);

        /// <summary>
        /// One named stream of a streamed job result; the caller disposes it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(JobNotFoundFault))]
        Stream GetJobResultStream(Guid jobId, string streamName);

        [OperationContract]
        void DeleteJobResult(Guid jobId);

        /// <summary>
        /// Declares only JobNotFoundFault, unlike the add and update operations.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(JobNotFoundFault))]
        void CancelJob(Guid jobId);
    }
}
