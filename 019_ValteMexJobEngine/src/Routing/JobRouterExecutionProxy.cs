/*
 * Presents a scheduler in the same process through the router proxy interface, so code written for
 * routers can use the local scheduler like any other. Every job, execution engine, policy and
 * result call forwards unchanged to the wrapped IJobSchedulerInternal, and its return value comes
 * back as is. Connect and Abort do nothing and IsRemote reports false. The router URI is only
 * stored and returned. No state is kept beyond the wrapped scheduler and the URI.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ValteMex.JobEngine.Scheduling;
using ValteMex.JobEngine.Engine;

namespace ValteMex.JobEngine.Routing
{
    public class JobRouterExecutionProxy : IJobExecutionRouterProxy
    {
        private readonly IJobSchedulerInternal localRouter;
        private readonly Uri routerUri;

        /// <summary>
        /// Neither argument is checked, so a null router surfaces only when a forwarding method is
        /// called.
        /// </summary>
        public JobRouterExecutionProxy(IJobSchedulerInternal router, Uri routerUri)
        {
            this.localRouter = router;
            this.routerUri = routerUri;
        }

        #region IExecutionJobRouterProxy properties
        public Uri RouterUri
        {
            get { return this.routerUri; }
        }
        #endregion

        #region IExecutionJobRouterProxy members
        public Guid AddJob(ScheduledJob jobConfiguration)
        {
            // The id comes from the local scheduler; the proxy keeps no record of the job.
            return this.localRouter.AddJob(jobConfiguration);
        }

        public void RemoveJob(Guid jobId)
        {
            this.localRouter.RemoveJob(jobId);
        }

        public void RemoveJobs(Guid[] jobIds)
        {
            this.localRouter.RemoveJobs(jobIds);
        }

        public void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately)
        {
            this.localRouter.UpdateJob(jobId, job, executeImmediately);
        }

        public void Clear(string productNamespace)
        {
            // What gets cleared for the namespace is decided entirely by the local scheduler.
            localRouter.Clear(productNamespace);
        }

        public string GetPublicKey()
        {
            return this.localRouter.GetPublicKey();
        }

        public ScheduledJobInfo[] EnumerateScheduledJobs()
        {
            return this.localRouter.EnumerateScheduledJobs();
        }

        //=== Execution Engine management
        public void AddExecutionEngine(Uri executionEngineUri, bool enabled)
        {
            this.localRouter.AddExecutionEngine(executionEngineUri, enabled);
        }

        public void RemoveExecutionEngine(Uri executionEngineUri)
        {
            this.localRouter.RemoveExecutionEngine(executionEngineUri);
        }

        public IList<ExecutionEngineInfo> EnumerateExecutionEngines()
        {
            return this.localRouter.EnumerateExecutionEngines();
        }

        public void SuspendExecutionEngine(Uri executionEngineUri)
        {
            this.localRouter.SuspendExecutionEngine(executionEngineUri);
        }

        public void ResumeExecutionEngine(Uri executionEngineUri)
        {
            this.localRouter.ResumeExecutionEngine(executionEngineUri);
        }

        public bool ExecutionEngineExists(Uri executionEngineUri)
        {
            return this.localRouter.ExecutionEngineExists(executionEngineUri);
        }

        // Policy enforcement management
        public void AddPolicy(XmlElement policy)
        {
            this.localRouter.AddPolicy(policy);
        }

        public void RemovePolicy(string policyId)
        {
            this.localRouter.RemovePolicy(policyId);
        }

        public void UpdatePolicy(XmlElement policy)
        {
            this.localRouter.UpdatePolicy(policy);
        }

        public IList<XmlElement> EnumeratePolicies()
        {
            return this.localRouter.EnumeratePolicies();
        }

        public bool PolicyExists(string policyId)
        {
            return this.localRouter.PolicyExists(policyId);
        }

        public System.IO.Stream GetJobResultStream(Guid jobId, string streamName)
        {
            // No copy is made here; the caller gets whatever stream the local scheduler returns.
            return this.localRouter.GetJobResultStream(jobId, streamName);
        }


        public void DeleteJobResult(Guid jobId)
        {
            this.localRouter.DeleteJobResult(jobId);
        }

        public void CancelJob(Guid jobId)
        {
            this.localRouter.CancelJob(jobId);
        }

        /// <summary>
        /// Releases nothing and leaves the wrapped scheduler untouched, since the proxy holds no
        /// resources of its own.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion

        #region IJobExecutionRouterProxy members
        /// <summary>
        /// There is no channel to open for a scheduler in this process, so connecting succeeds at
        /// once.
        /// </summary>
        public void Connect()
        {
            // no-op
        }

        public void Abort()
        {
            // no-op
        }

        /// <summary>
        /// Explicit implementation of the interface's method form of RouterUri, returning the same
        /// value as the property.
        /// </summary>
        Uri IJobExecutionRouterProxy.RouterUri()
        {
            return this.RouterUri;
        }

        /// <summary>
        /// Always false, telling callers the scheduler runs in this process.
        /// </summary>
        public bool IsRemote()
        {
            return false;
        }

        #endregion
    }
}
