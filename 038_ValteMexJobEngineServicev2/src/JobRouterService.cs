/*
 * Exposes the job router engine as a WCF service, forwarding each scheduler, policy and
 * execution-engine operation to the injected IJobRouterEngine. Synchronous calls run through
 * ExecuteWithExceptionHandling, which turns four known engine exceptions into typed faults that
 * clients can catch. Asynchronous calls come in Begin/End pairs. Begin starts the router's
 * task-based operation and returns it as an IAsyncResult. End casts that result back to a Task,
 * waits for it and applies the same fault mapping. Start and Shutdown pass straight to the router.
 */
using ValteMex.JobEngine;
using ValteMex.JobEngine.Routing;
using ValteMex.JobEngine.Scheduling;
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml;

namespace ValteMex.JobEngineService.v2
{
    /// <summary>
    /// One instance serves every client (Single) and calls may run on it at the same time
    /// (Multiple), so this class and the router must cope with concurrent calls. Exception details
    /// are included in faults sent to clients.
    /// </summary>
    [ServiceBehavior(
         InstanceContextMode = InstanceContextMode.Single,
        IncludeExceptionDetailInFaults = true,
        AutomaticSessionShutdown = true,
        ConcurrencyMode = ConcurrencyMode.Multiple
    )]
    internal class JobRouterService : IJobRouterService
    {
        /// <summary>
        /// The only state. It is set once in the constructor and is never null afterwards.
        /// </summary>
        private readonly IJobRouterEngine router;

        public JobRouterService(IJobRouterEngine router)
        {
            this.router = router ?? throw new ArgumentNullException(nameof(router));
        }

        public void Start()
        {
            Start(null);
        }

        public void Start(ICredentialHandler credentialHandler)
        {
            router.Start(credentialHandler);
        }

        public void Shutdown()
        {
            router.Shutdown();
        }

        /// <summary>
        /// Read straight from the router without fault mapping, so any exception from the getter
        /// reaches the caller unchanged.
        /// </summary>
        public IJobSchedulerInternal LocalScheduler { get { return this.router.LocalScheduler; } }
        public void UpdateRouterThrottlingData(Uri routerUri)
        {
            // Void operations use the Action overload of the wrapper and value-returning ones use
            // the Func<T> overload; both map exceptions the same way.
            ExecuteWithExceptionHandling(() => this.router.UpdateRouterThrottlingData(routerUri));
        }

        #region IJobScheduler proxies
        public Guid AddJob(ScheduledJob jobConfiguration)
        {
            // The router's Guid goes back to the client as is. A rejected configuration that
            // raises InvalidScheduledJobException reaches the client as an
            // InvalidScheduledJobFault.
            return ExecuteWithExceptionHandling(() => this.router.AddJob(jobConfiguration));
        }

        public void RemoveJob(Guid jobId)
        {
            ExecuteWithExceptionHandling(() => this.router.RemoveJob(jobId));
        }

        public void RemoveJobs(Guid[] jobIds)
        {
            ExecuteWithExceptionHandling(() => this.router.RemoveJobs(jobIds));
        }

        public void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately)
        {
            ExecuteWithExceptionHandling(() => this.router.UpdateJob(jobId, job, executeImmediately));
        }

        public void Clear(string productNamespace)
        {
            ExecuteWithExceptionHandling(() => this.router.Clear(productNamespace));
        }

        public string GetPublicKey()
        {
            return ExecuteWithExceptionHandling(() => this.router.GetPublicKey());
        }

        public ScheduledJobInfo[] EnumerateScheduledJobs()
        {
            return ExecuteWithExceptionHandling(() => this.router.EnumerateScheduledJobs());
        }

        /// <summary>
        /// Each execution-engine call here identifies the engine by its Uri and passes it to the
        /// router unchanged.
        /// </summary>
        public void AddExecutionEngine(Uri executionEngineUri, bool enabled)
        {
            ExecuteWithExceptionHandling(() => this.router.AddExecutionEngine(executionEngineUri, enabled));
        }

        public void RemoveExecutionEngine(Uri executionEngineUri)
        {
            ExecuteWithExceptionHandling(() => this.router.RemoveExecutionEngine(executionEngineUri));
        }

        public IList<ExecutionEngineInfo> EnumerateExecutionEngines()
        {
            return ExecuteWithExceptionHandling(() => this.router.EnumerateExecutionEngines());
        }

        public void SuspendExecutionEngine(Uri executionEngineUri)
        {
            ExecuteWithExceptionHandling(() => this.router.SuspendExecutionEngine(executionEngineUri));
        }

        public void ResumeExecutionEngine(Uri executionEngineUri)
        {
            ExecuteWithExceptionHandling(() => this.router.ResumeExecutionEngine(executionEngineUri));
        }

        public bool ExecutionEngineExists(Uri executionEngineUri)
        {
            return ExecuteWithExceptionHandling(() => this.router.ExecutionEngineExists(executionEngineUri));
        }

        public void AddPolicy(XmlElement policy)
        {
            ExecuteWithExceptionHandling(() => this.router.AddPolicy(policy));
        }

        public void RemovePolicy(string policyId)
        {
            ExecuteWithExceptionHandling(() => this.router.RemovePolicy(policyId));
        }

        public void UpdatePolicy(XmlElement policy)
        {
            ExecuteWithExceptionHandling(() => this.router.UpdatePolicy(policy));
        }

        public IList<XmlElement> EnumeratePolicies()
        {
            return ExecuteWithExceptionHandling(() => this.router.EnumeratePolicies());
        }

        public bool PolicyExists(string policyId)
        {
            return ExecuteWithExceptionHandling(() => this.router.PolicyExists(policyId));
        }

        public Stream GetJobResultStream(Guid jobId, string streamName)
        {
            return ExecuteWithExceptionHandling(() => this.router.GetJobResultStream(jobId, streamName));
        }

        public void DeleteJobResult(Guid jobId)
        {
            ExecuteWithExceptionHandling(() => this.router.DeleteJobResult(jobId));
        }

        public void CancelJob(Guid jobId)
        {
            ExecuteWithExceptionHandling(() => this.router.CancelJob(jobId));
        }
        #endregion

        #region IJobSchedulerWithAsyncOperations proxies
        public IAsyncResult BeginAddJob(ScheduledJob jobConfiguration, AsyncCallback callback, object asyncState)
        {
            // The router is cast to IJobSchedulerAsyncInternal, so the injected engine must
            // implement that interface or every Begin call throws InvalidCastException. Begin
            // calls are not wrapped, so an exception raised while starting the task reaches WCF
            // without fault mapping.
            return ((IJobSchedulerAsyncInternal)this.router).AddJobAsync(jobConfiguration).ToAsyncResult(callback, asyncState);
        }

        public Guid EndAddJob(IAsyncResult result)
        {
            // End methods need the IAsyncResult returned by the matching Begin, because it is cast
            // to Task<Guid>. The wait and unwrap happen inside the wrapper, which only catches the
            // specific engine exceptions, not an AggregateException around them.
            return ExecuteWithExceptionHandling(() => ((Task<Guid>)result).GetResultWithExceptionUnwrap());
        }

        public IAsyncResult BeginRemoveJob(Guid jobId, AsyncCallback callback, object asyncState)
        {
            return ((IJobSchedulerAsyncInternal)this.router).RemoveJobAsync(jobId).ToAsyncResult(callback, asyncState);
        }

        public void EndRemoveJob(IAsyncResult result)
        {
            // Void operations cast to the non-generic Task and only wait for completion,
            // rethrowing any failure for the fault mapping.
            ExecuteWithExceptionHandling(() => ((Task)result).WaitWithExceptionUnwrap());
        }

        public IAsyncResult BeginRemoveJobs(Guid[] jobIds, AsyncCallback callback, object asyncState)
        {
            return ((IJobSchedulerAsyncInternal)this.router).RemoveJobsAsync(jobIds).ToAsyncResult(callback, asyncState);
        }

        public void EndRemoveJobs(IAsyncResult result)
        {
            ExecuteWithExceptionHandling(() => ((Task)result).WaitWithExceptionUnwrap());
        }

        public IAsyncResult BeginUpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately, AsyncCallback callback, object asyncState)
        {
            return ((IJobSchedulerAsyncInternal)this.router).UpdateJobAsync(jobId, job, executeImmediately).ToAsyncResult(callback, asyncState);
        }

        public void EndUpdateJob(IAsyncResult result)
        {
            ExecuteWithExceptionHandling(() => ((Task)result).WaitWithExceptionUnwrap());
        }

        public IAsyncResult BeginClear(string productNamespace, AsyncCallback callback, object asyncState)
        {
            return ((IJobSchedulerAsyncInternal)this.router).ClearAsync(productNamespace).ToAsyncResult(callback, asyncState);
        }

        public void EndClear(IAsyncResult result)
        {
            ExecuteWithExceptionHandling(() => ((Task)result).WaitWithExceptionUnwrap());
        }

        public IAsyncResult BeginGetPublicKey(AsyncCallback callback, object asyncState)
        {
            return ((IJobSchedulerAsyncInternal)this.router).GetPublicKeyAsync().ToAsyncResult(callback, asyncState);
        }

        public string EndGetPublicKey(IAsyncResult result)
        {
            return ExecuteWithExceptionHandling(() => ((Task<string>)result).GetResultWithExceptionUnwrap());
        }

        public IAsyncResult BeginEnumerateScheduledJobs(AsyncCallback callback, object asyncState)
        {
            return ((IJobSchedulerAsyncInternal)this.router).EnumerateScheduledJobsAsync().ToAsyncResult(callback, asyncState);
        }

        public ScheduledJobInfo[] EndEnumerateScheduledJobs(IAsyncResult result)
        {
            return ExecuteWithExceptionHandling(() => ((Task<ScheduledJobInfo[]>)result).GetResultWithExceptionUnwrap());
        }

        public IAsyncResult BeginGetJobResultStream(Guid jobId, string streamName, AsyncCallback callback, object asyncState)
        {
            return ((IJobSchedulerAsyncInternal)this.router).GetJobResultStreamAsync(jobId, streamName).ToAsyncResult(callback, asyncState);
        }

        public Stream EndGetJobResultStream(IAsyncResult result)
        {
            // The stream from the finished task is returned to the client, and failures map to
            // faults just as in the synchronous GetJobResultStream.
            return ExecuteWithExceptionHandling(() => ((Task<Stream>)result).GetResultWithExceptionUnwrap());
        }

        public IAsyncResult BeginDeleteJobResult(Guid jobId, AsyncCallback callback, object asyncState)
        {
            return ((IJobSchedulerAsyncInternal)this.router).DeleteJobResultAsync(jobId).ToAsyncResult(callback, asyncState);
        }

        public void EndDeleteJobResult(IAsyncResult result)
        {
            ExecuteWithExceptionHandling(() => ((Task)result).WaitWithExceptionUnwrap());
        }

        public IAsyncResult BeginCancelJob(Guid jobId, AsyncCallback callback, object asyncState)
        {
            return ((IJobSchedulerAsyncInternal)this.router).CancelJobAsync(jobId).ToAsyncResult(callback, asyncState);
        }

        public void EndCancelJob(IAsyncResult result)
        {
            // Like the other End methods, this relies on the Begin method having returned the task
            // itself.
            ExecuteWithExceptionHandling(() => ((Task)result).WaitWithExceptionUnwrap());
        }
        #endregion

        /// <summary>
        /// Maps four engine exceptions to FaultException&lt;T&gt; with a typed detail, so clients
        /// can catch them by contract. The original message is kept, except for
        /// JobNotFoundException, which puts the job id in the detail and uses a fixed message. Any
        /// other exception propagates unchanged and, with IncludeExceptionDetailInFaults set,
        /// reaches the client as a general fault with details.
        /// </summary>
        private T ExecuteWithExceptionHandling<T>(Func<T> operation)
        {
            try
            {
                return operation.Invoke();
            }
            catch (InvalidScheduledJobException ex)
            {
                throw new FaultException<InvalidScheduledJobFault>(new InvalidScheduledJobFault(), ex.Message);
            }
            catch (MissingPluginException ex)
            {
                throw new FaultException<MissingPluginFault>(new MissingPluginFault(), ex.Message);
            }
            catch (JobNotFoundException e)
            {
                // Example: a JobNotFoundException for job id X becomes a JobNotFoundFault carrying
                // X, whichever operation raised it.
                throw new FaultException<JobNotFoundFault>(new JobNotFoundFault(e.JobID), "The specified job to update was not found");
            }
            catch (JobEngineCommunicationException ex)
            {
                throw new FaultException<JobEngineConnectionFault>(new JobEngineConnectionFault(), ex.Message);
            }
        }

        /// <summary>
        /// Void twin of the Func&lt;T&gt; overload with the same four mappings; a change to one
        /// mapping needs the same change here.
        /// </summary>
        private void ExecuteWithExceptionHandling(Action operation)
        {
            try
            {
                operation.Invoke();
            }
            catch (InvalidScheduledJobException ex)
            {
                throw new FaultException<InvalidScheduledJobFault>(new InvalidScheduledJobFault(), ex.Message);
            }
            catch (MissingPluginException ex)
            {
                throw new FaultException<MissingPluginFault>(new MissingPluginFault(), ex.Message);
            }
            catch (JobNotFoundException e)
            {
                throw new FaultException<JobNotFoundFault>(new JobNotFoundFault(e.JobID), "The specified job to update was not found");
            }
            catch (JobEngineCommunicationException ex)
            {
                // JobEngineCommunicationException becomes a JobEngineConnectionFault that keeps
                // the original message.
                throw new FaultException<JobEngineConnectionFault>(new JobEngineConnectionFault(), ex.Message);
            }
        }
    }
}
