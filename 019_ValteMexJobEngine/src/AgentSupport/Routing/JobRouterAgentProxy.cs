/*
 * Forwards job, execution-engine, policy and throttling calls to an agent's job engine through an
 * IMessagingService, addressing each message to one endpoint address by an operation name such as
 * "AddJob". Each synchronous member wraps its async counterpart. Most block on it with
 * ExecuteSynchronously, while the remove, clear, delete, cancel and progress calls pass the task
 * to HandlePossibleErrors with a callback that logs a warning. Before AddJob and UpdateJob are
 * sent, the local scheduler's credential handler transforms the credentials in the job. Result
 * streams are read from the local scheduler first; on FileNotFoundException the file is fetched
 * from the agent, stored locally and the read is repeated.
 */
namespace ValteMex.JobEngine.AgentSupport.Routing
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using log4net;
    using ValteMex.AgentManagement.Messaging.Contract;
    using ValteMex.JobEngine.AgentSupport.MethodParameters;
    using ValteMex.JobEngine.Routing;
    using ValteMex.JobEngine.Scheduling;
    using ValteMex.JobEngine.Throttling;
    using ValteMex.Logging;

    using System.Threading.Tasks;

    /// <summary>
    /// Serves as both the synchronous and the async router proxy for one agent. IsRemote reports
    /// true, and HandlesThrottlingCalculation reports false.
    /// </summary>
    internal class JobRouterAgentProxy :
        IJobExecutionRouterProxyAsync,
        IJobExecutionRouterProxy,
        IJobScheduler,
        IDisposable,
        IJobSchedulerAsyncInternal
    {
        /// <summary>
        /// Target of every message this proxy sends, and the host part of the URI returned by
        /// RouterUri.
        /// </summary>
        private readonly string endpointAddress;
        private readonly IMessagingService messagingService;
        /// <summary>
        /// Supplied as localRouter. It provides the credential handler used before AddJob and
        /// UpdateJob, and it holds the job result streams that GetJobResultStream reads.
        /// </summary>
        private readonly IJobSchedulerInternal localScheduler;
        /// <summary>
        /// Receives the job id and the file name of a result fetched from the agent. By default it
        /// is SetJobResultStream.
        /// </summary>
        private readonly Action<Guid, string> setJobResultStreamDelegate;

        public JobRouterAgentProxy(string endpointAddress, IMessagingService messagingService, IJobSchedulerInternal localRouter)
            : this(endpointAddress, messagingService, localRouter, null)
        {
        }

        internal JobRouterAgentProxy(string endpointAddress, IMessagingService messagingService, IJobSchedulerInternal localRouter, Action<Guid, string> setJobResultStreamDelegate)
        {
            // An empty address is rejected as well as a null one, and both cases throw
            // ArgumentNullException.
            if (string.IsNullOrEmpty(endpointAddress)) { throw new ArgumentNullException("endpointAddress"); }
            if (messagingService == null) { throw new ArgumentNullException("messagingService"); }
            if (localRouter == null) { throw new ArgumentNullException("localRouter"); }
            this.endpointAddress = endpointAddress;
            this.messagingService = messagingService;
            this.localScheduler = localRouter;
            // With the public constructor this is null, so the default SetJobResultStream is used;
            // the internal constructor lets a different action take its place.
            this.setJobResultStreamDelegate = (setJobResultStreamDelegate ?? new Action<Guid, string>(this.SetJobResultStream));
        }

        /// <summary>
        /// Blocks on the agent's "GetJobResultStream" reply and passes the first file of that reply
        /// to the delegate. If the reply has no files, the method logs an error and returns without
        /// storing anything, so the caller's following local read runs against whatever the local
        /// scheduler already holds.
        /// </summary>
        private void GetJobResultStreamFromAgent(Guid jobId)
        {
            try
            {
                var task = this.messagingService.SendMessageAndGetResponseMessageAsync(this.endpointAddress, "GetJobResultStream", jobId);
                // The response is disposed only after the delegate returns, so the file is read
                // while the response is still alive.
                using (var streamResponse = task.Result)
                {
                    var resultFile = streamResponse.Files.FirstOrDefault();
                    if (resultFile == null)
                    {
                        log.ErrorFormat("No job result stream file was received from Agent Job Engine for job {0}. Agent: {1}", jobId, this.endpointAddress);
                        return;
                    }
                    this.setJobResultStreamDelegate(jobId, resultFile);
                }
            }
            catch (AggregateException ae)
            {
                throw ae.InnerException;
            }
        }

        /// <summary>
        /// Opens the received file read-only and hands it to the local scheduler. The stream is
        /// disposed as soon as that call returns, so the local scheduler must finish reading it
        /// within the call.
        /// </summary>
        private void SetJobResultStream(Guid jobId, string resultFile)
        {
            using (var resultStream = new FileStream(resultFile, FileMode.Open, FileAccess.Read))
            {
                this.localScheduler.SetJobResultStream(jobId, resultStream);
            }
        }

        private static readonly Log log = new Log();

        #region IJobExecutionRouterProxy

        /// <summary>
        /// Blocks until the agent replies with the Guid it assigned to the job; a failure surfaces
        /// through ExecuteSynchronously.
        /// </summary>
        public Guid AddJob(ScheduledJob jobConfiguration)
        {
            return this.AddJobAsync(jobConfiguration).ExecuteSynchronously();
        }

        /// <summary>
        /// Errors from the agent do not reach the caller. They are handed to LogException together
        /// with the operation name and the job id.
        /// </summary>
        public void RemoveJob(Guid jobId)
        {
            this.RemoveJobAsync(jobId).HandlePossibleErrors(ex => this.LogException("RemoveJob " + jobId, ex));
        }

        public void RemoveJobs(Guid[] jobIds)
        {
            this.RemoveJobsAsync(jobIds).HandlePossibleErrors((ex) => this.LogException("RemoveJobs", ex));
        }

        public void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately)
        {
            this.UpdateJobAsync(jobId, job, executeImmediately).ExecuteSynchronously();
        }

        public void Clear(string productNamespace)
        {
            this.ClearAsync(productNamespace).HandlePossibleErrors(ex =>this.LogException("Clear " + productNamespace, ex));
        }

        public string GetPublicKey()
        {
            return this.GetPublicKeyAsync().ExecuteSynchronously();
        }

        public ScheduledJobInfo[] EnumerateScheduledJobs()
        {
            return this.EnumerateScheduledJobsAsync().ExecuteSynchronously();
        }

        public void AddExecutionEngine(Uri executionEngineUri, bool enabled)
        {
            this.AddExecutionEngineAsync(executionEngineUri, enabled).ExecuteSynchronously();
        }

        public void RemoveExecutionEngine(Uri executionEngineUri)
        {
            this.RemoveExecutionEngineAsync(executionEngineUri).ExecuteSynchronously();
        }

        public System.Collections.Generic.IList<ExecutionEngineInfo> EnumerateExecutionEngines()
        {
            return this.EnumerateExecutionEnginesAsync().ExecuteSynchronously();
        }

        public void SuspendExecutionEngine(Uri executionEngineUri)
        {
            this.SuspendExecutionEngineAsync(executionEngineUri).ExecuteSynchronously();
        }

        public void ResumeExecutionEngine(Uri executionEngineUri)
        {
            this.ResumeExecutionEngineAsync(executionEngineUri).ExecuteSynchronously();
        }

        public bool ExecutionEngineExists(Uri executionEngineUri)
        {
            return this.ExecutionEngineExistsAsync(executionEngineUri).ExecuteSynchronously();
        }

        public void AddPolicy(XmlElement policy)
        {
            this.AddPolicyAsync(policy).ExecuteSynchronously();
        }

        public void RemovePolicy(string policyId)
        {
            this.RemovePolicyAsync(policyId).ExecuteSynchronously();
        }

        public void UpdatePolicy(XmlElement policy)
        {
            this.UpdatePolicyAsync(policy).ExecuteSynchronously();
        }

        public System.Collections.Generic.IList<XmlElement> EnumeratePolicies()
        {
            return this.EnumeratePoliciesAsync().ExecuteSynchronously();
        }

        public bool PolicyExists(string policyId)
        {
            return this.PolicyExistsAsync(policyId).ExecuteSynchronously();
        }

        /// <summary>
        /// Reads the result locally first and contacts the agent only when the local scheduler
        /// throws FileNotFoundException.
        /// </summary>
        public Stream GetJobResultStream(Guid jobId, string streamName)
        {
            System.IO.Stream resultStream = null;
            try
            {
                resultStream = this.localScheduler.GetJobResultStream(jobId, streamName);
            }
            catch (FileNotFoundException)
            {
                // The agent's copy is written into the local scheduler, and the lookup is then
                // repeated against the local store.
                this.GetJobResultStreamFromAgent(jobId);
                // This second read is not guarded, so a FileNotFoundException here reaches the
                // caller. That happens, for example, when the agent sent no file.
                resultStream = this.localScheduler.GetJobResultStream(jobId, streamName);
            }

            return resultStream;
        }

        public void DeleteJobResult(Guid jobId)
        {
            this.DeleteJobResultAsync(jobId).HandlePossibleErrors(ex => this.LogException("DeleteJobResult " + jobId, ex));
        }

        public void CancelJob(Guid jobId)
        {
            this.CancelJobAsync(jobId).HandlePossibleErrors(ex => this.LogException("CancelJob " + jobId, ex));
        }

        public void ProcessJobProgress(Uri notificationUri, Guid jobId, string state, string progress)
        {
            this.ProcessJobProgressAsync(notificationUri, jobId, state, progress).HandlePossibleErrors(
                ex => this.LogException("ProcessJobProgress " + jobId, ex));
        }

        /// <summary>
        /// Connect and Abort do nothing. Each operation goes straight through the messaging
        /// service.
        /// </summary>
        public void Connect()
        {
        }

        public void Abort()
        {
        }

        public void UpdateThrottlingData(ThrottleData data)
        {
            this.UpdateThrottlingDataAsync(data).ExecuteSynchronously();
        }

        public Uri RouterUri()
        {
            return RouterUriFromEndpointAddress(this.endpointAddress);
        }

        #endregion

        #region IJobExecutionRouterProxyAsync

        /// <summary>
        /// Transforms the credentials inside jobConfiguration.Job in place before sending. A null
        /// jobConfiguration therefore fails here, before any message is sent.
        /// </summary>
        public Task<Guid> AddJobAsync(ScheduledJob jobConfiguration)
        {
            this.localScheduler.CredentialHandler.TransformCredentialInJob(jobConfiguration.Job);
            return this.messagingService.SendMessageAndGetResponseAsync<ScheduledJob, Guid>(
                this.endpointAddress, "AddJob", jobConfiguration);
        }

        /// <summary>
        /// The try/catch covers only exceptions thrown while starting the send. A fault of the
        /// returned task is not caught here. If starting fails, the failure is logged and an
        /// already-completed task is returned, so callers see success.
        /// </summary>
        public Task RemoveJobAsync(Guid jobId)
        {
            try
            {
                return this.messagingService.SendMessageAndWaitForConfirmationAsync(
                    this.endpointAddress, "RemoveJob", jobId);
            }
            catch (JobEngineCommunicationException)
            {
                log.WarnFormat("Unable to remove job {0} from agent {1}. Connection to agent JobEngine failed, agent is probably offline.", jobId, this.endpointAddress);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Unexpected error during remove job {0} from agent {1}. {2}", jobId, this.endpointAddress, ex);
            }

            return JobEngineTaskExtensions.GetCompleted();
        }

        /// <summary>
        /// Behaves like RemoveJobAsync for a batch. The ids are joined with commas in the log
        /// messages, so a failed call for two jobs logs both ids.
        /// </summary>
        public Task RemoveJobsAsync(Guid[] jobIds)
        {
            try
            {
                return this.messagingService.SendMessageAndWaitForConfirmationAsync(
                    this.endpointAddress, "RemoveJobs", jobIds);
            }
            catch (JobEngineCommunicationException)
            {
                log.WarnFormat(
                        "Unable to remove jobs {0} from agent {1}. Connection to agent JobEngine failed, agent is probably offline.",
                        string.Join(",", jobIds), this.endpointAddress);
            }
            catch (Exception ex)
            {
                log.ErrorFormat(
                        "Unexpected error during remove jobs {0} from agent {1}. {2}",
                        string.Join(",", jobIds), this.endpointAddress, ex);
            }

            return JobEngineTaskExtensions.GetCompleted();
        }

        /// <summary>
        /// Like AddJobAsync, this transforms the job's credentials in place first. It then packs
        /// the id, the job and the flag into one UpdateJobParameters message, because each message
        /// carries a single payload.
        /// </summary>
        public Task UpdateJobAsync(Guid jobId, ScheduledJob job, bool executeImmediately)
        {
            localScheduler.CredentialHandler.TransformCredentialInJob(job.Job);

            return this.messagingService.SendMessageAndWaitForConfirmationAsync(
                this.endpointAddress,
                "UpdateJob",
                new UpdateJobParameters(jobId, job, executeImmediately));
        }

        public Task ClearAsync(string productNamespace)
        {
            return this.messagingService.SendMessageAndWaitForConfirmationAsync(
                this.endpointAddress, "Clear", productNamespace);
        }

        public Task<string> GetPublicKeyAsync()
        {
            return this.messagingService.SendMessageAndGetResponseAsync<string>(
                this.endpointAddress, "GetPublicKey");
        }

        public Task<ScheduledJobInfo[]> EnumerateScheduledJobsAsync()
        {
            return this.messagingService.SendMessageAndGetResponseAsync<ScheduledJobInfo[]>(
                this.endpointAddress, "EnumerateScheduledJobs");
        }

        /// <summary>
        /// Engine URI and enabled flag travel together as AddExecutionEngineParameters; the other
        /// engine operations send the bare URI.
        /// </summary>
        public Task AddExecutionEngineAsync(Uri executionEngineUri, bool enabled)
        {
            return this.messagingService.SendMessageAndWaitForConfirmationAsync(
                this.endpointAddress,
                "AddExecutionEngine",
                new AddExecutionEngineParameters(executionEngineUri, enabled));
        }

        public Task RemoveExecutionEngineAsync(Uri executionEngineUri)
        {
            return this.messagingService.SendMessageAndWaitForConfirmationAsync(
                this.endpointAddress, "RemoveExecutionEngine", executionEngineUri);
        }

        public Task<System.Collections.Generic.IList<ExecutionEngineInfo>> EnumerateExecutionEnginesAsync()
        {
            return this.messagingService.SendMessageAndGetResponseAsync<System.Collections.Generic.IList<ExecutionEngineInfo>>(
                this.endpointAddress, "EnumerateExecutionEngines");
        }

        public Task SuspendExecutionEngineAsync(Uri executionEngineUri)
        {
            return this.messagingService.SendMessageAndWaitForConfirmationAsync(
                this.endpointAddress, "SuspendExecutionEngine", executionEngineUri);
        }

        public Task ResumeExecutionEngineAsync(Uri executionEngineUri)
        {
            return this.messagingService.SendMessageAndWaitForConfirmationAsync(
                this.endpointAddress, "ResumeExecutionEngine", executionEngineUri);
        }

        public Task<bool> ExecutionEngineExistsAsync(Uri executionEngineUri)
        {
            return this.messagingService.SendMessageAndGetResponseAsync<Uri, bool>(
                this.endpointAddress, "ExecutionEngineExists", executionEngineUri);
        }

        /// <summary>
        /// The policy is sent as its OuterXml string rather than as an XmlElement, and
        /// UpdatePolicyAsync does the same.
        /// </summary>
        public Task AddPolicyAsync(XmlElement policy)
        {
            return this.messagingService.SendMessageAndWaitForConfirmationAsync(
                this.endpointAddress, "AddPolicy", policy.OuterXml);
        }

        public Task RemovePolicyAsync(string policyId)
        {
            return this.messagingService.SendMessageAndWaitForConfirmationAsync(
                this.endpointAddress, "RemovePolicy", policyId);
        }

        public Task UpdatePolicyAsync(XmlElement policy)
        {
            return this.messagingService.SendMessageAndWaitForConfirmationAsync(
                this.endpointAddress, "UpdatePolicy", policy.OuterXml);
        }

        /// <summary>
        /// Unlike AddPolicy and UpdatePolicy, which send policies as strings, the reply here is
        /// deserialised straight into XmlElement values.
        /// </summary>
        public Task<System.Collections.Generic.IList<XmlElement>> EnumeratePoliciesAsync()
        {
            return this.messagingService.SendMessageAndGetResponseAsync<System.Collections.Generic.IList<XmlElement>>(
                this.endpointAddress, "EnumeratePolicies");
        }

        public Task<bool> PolicyExistsAsync(string policyId)
        {
            return this.messagingService.SendMessageAndGetResponseAsync<string, bool>(
                this.endpointAddress, "PolicyExists", policyId);
        }

        /// <summary>
        /// No async messaging path exists for result streams. Instead, the blocking
        /// GetJobResultStream, including its agent fallback, runs as a task started on the default
        /// scheduler.
        /// </summary>
        public Task<Stream> GetJobResultStreamAsync(Guid jobId, string streamName)
        {
            return Task.Factory.StartNew<Stream>(() => this.GetJobResultStream(jobId, streamName));
        }

        public Task DeleteJobResultAsync(Guid jobId)
        {
            return this.messagingService.SendMessageAndWaitForConfirmationAsync(
                this.endpointAddress, "DeleteJobResult", jobId);
        }

        public Task CancelJobAsync(Guid jobId)
        {
            return this.messagingService.SendMessageAndWaitForConfirmationAsync(
                this.endpointAddress, "CancelJob", jobId);
        }

        /// <summary>
        /// Notification URI, job id, state and progress text travel together in one
        /// ProcessJobProgressParameters payload.
        /// </summary>
        public Task ProcessJobProgressAsync(Uri notificationUri, Guid jobId, string state, string progress)
        {
            return this.messagingService.SendMessageAndWaitForConfirmationAsync(this.endpointAddress, 
                "ProcessJobProgress", 
                new ProcessJobProgressParameters(notificationUri, jobId, state, progress));
        }

        /// <summary>
        /// Uses SendMessageAsync with a true argument, not the confirmation or response variants
        /// used by the other operations.
        /// </summary>
        public Task UpdateThrottlingDataAsync(ThrottleData data)
        {
            return this.messagingService.SendMessageAsync(this.endpointAddress, 
                "UpdateThrottlingData", 
                new UpdateThrottlingDataParameters(data), true);
        }

        #endregion

        /// <summary>
        /// Failures routed here are logged at warning level only and are not rethrown.
        /// </summary>
        private void LogException(string operationName, Exception exception)
        {
            log.WarnFormat("Error during '{0}' call. {1}", operationName, exception);
        }

        #region IDisposable

        /// <summary>
        /// Set once by Dispose, and never reset. The proxy owns no resources of its own, so
        /// disposing only sets this flag.
        /// </summary>
        private bool disposed;

        internal bool IsDisposed => disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A repeated Dispose call, or the finalizer running after Dispose, returns here
            // without doing anything.
            if (disposed) return;

            if (disposing)
            {
            }

            disposed = true;
        }

        /// <summary>
        /// The finalizer passes false, so only the flag is set; Dispose() suppresses finalization
        /// once it has run.
        /// </summary>
        ~JobRouterAgentProxy() => Dispose(false);

        #endregion

        #region Static helpers

        public static bool IsAgentRouter(Uri targetRouter)
        {
            if (targetRouter == null) { throw new ArgumentNullException("targetRouter"); }

            return (targetRouter.Scheme == "sw-agent");
        }

        public static Uri RouterUriFromEndpointAddress(string endpointAddress)
        {
            if (string.IsNullOrEmpty(endpointAddress)) { throw new ArgumentNullException("endpointAddress"); }
            var uriBuilder = new UriBuilder("sw-agent", endpointAddress);
            return uriBuilder.Uri;
        }

        public static string EndpointAddressFromRouterUri(Uri routerUri)
        {
            if (routerUri == null) { throw new ArgumentNullException("routerUri"); }
            // Only sw-agent URIs are accepted, because for any other scheme the host would not be
            // an agent endpoint address.
            if (!IsAgentRouter(routerUri)) { throw new ArgumentException("Router Uri is not for valid Agent router.", "routerUri"); };

            // Any path, port or query in the URI is dropped; only the host is returned as the
            // address.
            return routerUri.Host;
        }
        
        #endregion

        /// <summary>
        /// Always true. This proxy always forwards its operations to another job engine.
        /// </summary>
        public bool IsRemote()
        {
            return true;
        }

        /// <summary>
        /// False. This proxy only forwards throttling data with UpdateThrottlingData and does not
        /// calculate throttling itself.
        /// </summary>
        public bool HandlesThrottlingCalculation => false;
    }
}
