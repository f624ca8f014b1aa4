/*
 * Front end for job management that forwards each request to a job router, reached through proxies
 * made by the router proxy manager. Start creates the local scheduler and the proxy manager, and
 * it must run before any forwarding call because both fields stay null until then. Most calls go
 * to the router named after this machine. Cancel and remove find the job's router through the
 * tracking store, and add and update go to a named legacy engine when the job names one. The store
 * is updated after each successful add, update or remove, so later calls can find where a job
 * lives. Whenever the scheduler finishes a throttling calculation, the data is pushed to every
 * registered agent router.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ValteMex.JobEngine.Scheduling;
using ValteMex.JobEngine.WCFUtils;
using ValteMex.Logging;
using System.Xml;
using System.IO;
using log4net;

namespace ValteMex.JobEngine.Routing
{
    public class Router : IJobRouterEngine, IJobScheduler
    {
        private IJobSchedulerEngine scheduler;
        private IRouterTrackingStoreCache store;
        private IRouterProxyManager routerProxy;
        private readonly IJobSchedulerEngineFactory schedulerFactory;
        private readonly IRouterProxyManagerFactory routerProxyManagerFactory;
        private static readonly Log log = new Log();

        /// <summary>
        /// The local router is addressed by this machine's name. Proxies are made either from a
        /// name like this or from a router URI.
        /// </summary>
        private readonly string localRouterName = System.Environment.MachineName;

        public Router(IJobSchedulerEngineFactory schedulerFactory, IRouterProxyManagerFactory routerProxyManagerFactory, IRouterTrackingStoreCache store)
        {
            if (schedulerFactory == null) throw new ArgumentNullException("schedulerFactory");
            if (routerProxyManagerFactory == null) throw new ArgumentNullException("routerProxyManagerFactory");
            if (store == null) throw new ArgumentNullException("store");

            this.schedulerFactory = schedulerFactory;
            this.routerProxyManagerFactory = routerProxyManagerFactory;
            this.store = store;
        }

        /// <summary>
        /// Null until Start has run.
        /// </summary>
        public IJobSchedulerInternal LocalScheduler
        {
            get { return scheduler; }
        }

        /// <summary>
        /// Remote communication is stopped before the scheduler. The handler is detached before
        /// shutdown, so no further throttling pushes come from this scheduler. Fields that are
        /// still null because Start never ran are skipped.
        /// </summary>
        public void Shutdown()
        {
            if (routerProxy != null)
            {
                routerProxy.Stop();
            }
            if (scheduler != null)
            {
                scheduler.ThrottleDataCalculationComplete -= OnThrottleDataCalculationComplete;
                scheduler.Shutdown();
            }
        }

        /// <summary>
        /// The scheduler is built with the given credential handler, or the configured one when it
        /// is null; the proxies are made for this router.
        /// </summary>
        public void Start(ICredentialHandler credentialHandler)
        {
            scheduler = schedulerFactory.Create(credentialHandler);
            routerProxy = routerProxyManagerFactory.Create(this);
            // The handler is attached before Start, so the scheduler's first throttling
            // calculation is already forwarded to agent routers.
            scheduler.ThrottleDataCalculationComplete += OnThrottleDataCalculationComplete;
            scheduler.Start();
            routerProxy.Start();
        }

        /// <summary>
        /// Only agent routers take throttling data from this router.
        /// </summary>
        public void UpdateRouterThrottlingData(Uri routerUri)
        {
            if (routerUri == null)
            {
                throw new ArgumentNullException("routerUri");
            }

            // The proxy is disposed on exit whether or not it is an agent router.
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(routerUri))
            {
                var agentRouter = routerProxy as AgentSupport.Routing.JobRouterAgentProxy;
                if (agentRouter != null)
                {
                    // The scheduler's current throttling data is read at send time. It is not
                    // taken from the event that triggered the push.
                    agentRouter.UpdateThrottlingData(scheduler.GetThrottlingData());
                }
            }
        }

        private void OnThrottleDataCalculationComplete(object sender, Throttling.ThrottleDataCalculationEventArgs e)
        {
            // Routers that are not agent routers are skipped before any proxy is made for them.
            foreach (Uri routerUri in store.GetAllRegisteredRouters().Keys)
            {
                if (AgentSupport.Routing.JobRouterAgentProxy.IsAgentRouter(routerUri))
                {
                    try
                    {
                        UpdateRouterThrottlingData(routerUri);
                    }
                    catch (Exception ex)
                    {
                        // A failure for one router is logged as a warning and the loop moves on,
                        // so one unreachable agent does not keep the data from the rest.
                        log.Warn(string.Format("Sending throttling data to router {0} failed", routerUri), ex);
                    }
                }
            }
        }

        #region IJobRouterEngine members

        /// <summary>
        /// A JobEngine may define domain specific Execution Library directories which will be used to search for Job Plug-ins.
        /// </summary>
        /// <remarks>The storing of the ExecutionEngines is not implemented.</remarks>
        public void AddExecutionEngine(Uri executionEngineUri, bool enabled)
        {
            if (executionEngineUri == null)
            {
                throw new ArgumentNullException("executionEngineUri");
            }
        }

        /// <summary>
        /// Add a new Job for execution by this JobEngine.
        /// </summary>
        public Guid AddJob(ScheduledJob jobConfiguration)
        {
            if (jobConfiguration == null)
            {
                throw new ArgumentNullException("jobConfiguration");
            }

            Guid jobId;
            // A null or empty LegacyEngine sends the job to the local router. Otherwise the engine
            // name is used as the router name.
            using (IJobExecutionRouterProxy routerProxy = string.IsNullOrEmpty
                (jobConfiguration.Job.LegacyEngine) ? this.routerProxy.MakeProxy(localRouterName) :
                this.routerProxy.MakeProxy(jobConfiguration.Job.LegacyEngine))
            {
                // The id comes from the remote router. The store records the job with the proxy
                // that added it only after the add succeeds, so a failed add leaves no tracking
                // entry.
                jobId = routerProxy.AddJob(jobConfiguration);
                store.TrackAddedJob(jobId, jobConfiguration, routerProxy);
            }
            return jobId;
        }


        /// <summary>
        /// Register a security policy that will allow one or more Jobs to be executed by the Workers.
        /// </summary>
        public void AddPolicy(XmlElement policy)
        {
            if (policy == null)
            {
                throw new ArgumentNullException("policy");
            }

            // Policies are sent to the local router only.
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(localRouterName))
            {
                routerProxy.AddPolicy(policy);
            }
        }


        /// <summary>
        /// Cancel a Job.
        /// </summary>
        public void CancelJob(Guid jobId)
        {
            // Guid.Empty is rejected with ArgumentException, not ArgumentNullException.
            if (jobId == Guid.Empty)
            {
                throw new ArgumentException("jobId");
            }

            // The store maps the job id to a router URI, and only the host part of that URI is
            // used to make the proxy. Example: a job tracked at a URI whose host is nodeA is
            // cancelled through the proxy made for the name nodeA.
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy
                    .MakeProxy(store.GetJobRouterUri(jobId).Host))
            {
                routerProxy.CancelJob(jobId);
            }
        }


        public void Clear(string productNamespace)
        {
            // A null or empty namespace is rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(productNamespace))
            {
                throw new ArgumentNullException("productNamespace");
            }
            
            // Iterate over all the nodes
            foreach (Uri routerUri in this.store.GetAllRegisteredRouters().Keys)
            {
                // Each proxy is disposed in the finally block. An exception from one router still
                // propagates and ends the loop, so routers after it are not cleared.
                IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(routerUri);
                try
                {
                    routerProxy.Clear(productNamespace);
                }
                finally
                {
                    if (routerProxy != null)
                    {
                        routerProxy.Dispose();
                    }
                }  
            }
        }

        /// <summary>
        /// Deletes the JobResults for a completed Job.
        /// </summary>
        /// <remarks>This method should only be called after the caller has successfully retrieved the results of the job.</remarks>
        public void DeleteJobResult(Guid jobId)
        {
            if (jobId == Guid.Empty)
            {
                throw new ArgumentException("jobId");
            }

            // Results are deleted through the local router only.
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(localRouterName))
            {
                routerProxy.DeleteJobResult(jobId);
            }
        }

        /// <summary>
        /// Get a list of all the Job Execution Engines.
        /// </summary>
        public IList<ExecutionEngineInfo> EnumerateExecutionEngines()
        {
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(localRouterName))
            {
                // The list is read from the local router before the proxy is disposed.
                return routerProxy.EnumerateExecutionEngines();
            }
        }


        /// <summary>
        /// Policy entries.
        /// </summary>
        public IList<XmlElement> EnumeratePolicies()
        {
            IList<XmlElement> policies;
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(localRouterName))
            {
                policies = routerProxy.EnumeratePolicies();
            }
            return policies;
        }

        /// <summary>
        /// Get a list of the scheduled Jobs.
        /// </summary>
        public ScheduledJobInfo[] EnumerateScheduledJobs()
        {
            ScheduledJobInfo[] jobs;
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(localRouterName))
            {
                jobs = routerProxy.EnumerateScheduledJobs();
            }
            return jobs;
        }


        public bool ExecutionEngineExists(Uri executionEngineUri)
        {
            if (executionEngineUri == null)
            {
                throw new ArgumentNullException("executionEngineUri");
            }
            
            bool exists = false;
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(localRouterName))
            {
                // The initial false is always replaced by the router's answer unless the call
                // throws.
                exists = routerProxy.ExecutionEngineExists(executionEngineUri);
            }
            return exists;
        }


        /// <summary>
        /// Opens a stream for a Job Result.
        /// </summary>
        /// <remarks>The caller is responsible for disposing this stream.</remarks>
        public Stream GetJobResultStream(Guid jobId, string streamName)
        {
            if (jobId == Guid.Empty)
            {
                throw new ArgumentException("jobId");
            }
            if (string.IsNullOrEmpty(streamName))
            {
                throw new ArgumentNullException("streamName");
            }
            
            // The stream comes through a proxy that is disposed when the method returns. The
            // caller owns only the stream.
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(localRouterName))
            {
                return routerProxy.GetJobResultStream(jobId, streamName);
            }
        }
        
        /// <summary>
        /// Gets the public RSA key to be used by the JobPlugins.
        /// </summary>
        public string GetPublicKey()
        {
            string key;
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(localRouterName))
            {
                // The key is fetched from the local router on every call, and nothing is cached
                // here.
                key = routerProxy.GetPublicKey();
            }
            return key;
        }


        public bool PolicyExists(string policyId)
        {
            // Null and empty ids are both rejected with ArgumentNullException.
            if (String.IsNullOrEmpty(policyId))
            {
                throw new ArgumentNullException("policyId");
            }

            bool found;
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(localRouterName))
            {
                found = routerProxy.PolicyExists(policyId);
            }
            return found;
        }
        
        /// <summary>
        /// A JobEngine may remove older Execution Library directories.  For example this could be triggered by an upgrade to a new version of an Execution Library.
        /// </summary>
        public void RemoveExecutionEngine(Uri executionEngineUri)
        {
            if (executionEngineUri == null)
            {
                throw new ArgumentNullException("executionEngineUri");
            }
        }

        /// <summary>
        /// Remove a Job from execution by this JobEngine.
        /// </summary>
        public void RemoveJob(Guid jobId)
        {
            if (jobId == Guid.Empty)
            {
                throw new ArgumentException("jobId");
            }

            // The job is removed from its tracked router first. The tracking entry is dropped only
            // if that remote removal did not throw.
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy
                    .MakeProxy(store.GetJobRouterUri(jobId).Host))
            {
                 routerProxy.RemoveJob(jobId);
                 store.RemoveTrackedJob(jobId, routerProxy);
            }
        }

        /// <summary>
        /// Delete batch of Jobs from execution by execution engines
        /// </summary>
        /// <param name="jobIds"></param>
        public void RemoveJobs(Guid[] jobIds)
        {
            if (jobIds == null)
            {
                throw new ArgumentNullException("jobIds");
            }

            // Jobs are removed one at a time, each through a proxy for its own tracked router. An
            // exception stops the batch and leaves earlier removals in place. An empty array does
            // nothing.
            foreach (Guid jobId in jobIds)
            {
                using (IJobExecutionRouterProxy routerProxy = this.routerProxy
                    .MakeProxy(store.GetJobRouterUri(jobId).Host))
                {
                 routerProxy.RemoveJob(jobId);
                 store.RemoveTrackedJob(jobId, routerProxy);
                }
            }
        }


        /// <summary>
        /// Unregister a security policy.
        /// </summary>
        public void RemovePolicy(string policyId)
        {
            if (string.IsNullOrEmpty(policyId))
            {
                throw new ArgumentNullException("policyId");
            }
            
            // Policies are removed through the local router only.
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(localRouterName))
            {
                routerProxy.RemovePolicy(policyId);
            }
        }

        /// <summary>
        /// Continues execution of an execution Engine that was suspended.
        /// </summary>
        public void ResumeExecutionEngine(Uri executionEngineUri)
        {
            if (executionEngineUri == null)
            {
                throw new ArgumentNullException("executionEngineUri");
            }
            
            // The local router resumes the engine named by the URI. No check is made here on
            // whether the engine was suspended.
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(localRouterName))
            {
                routerProxy.ResumeExecutionEngine(executionEngineUri);
            }
        }

        /// <summary>
        /// Allows you to Suspend the execution of an execution Engine for a period of time.
        /// </summary>
        public void SuspendExecutionEngine(Uri executionEngineUri)
        {
            if (executionEngineUri == null)
            {
                throw new ArgumentNullException("executionEngineUri");
            }
            
            // Forwarded to the local router like Resume. The call takes no duration, so any time
            // limit rests with the router.
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(localRouterName))
            {
                routerProxy.SuspendExecutionEngine(executionEngineUri);
            }
        }

        /// <summary>
        /// A new or Updated Job.
        /// </summary>
        public void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately)
        {
            if (jobId == Guid.Empty)
            {
                throw new ArgumentException("jobId");
            }
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }
            
            // The target is chosen as in AddJob: the legacy engine name when it is set, otherwise
            // this machine.
            using (IJobExecutionRouterProxy routerProxy = string.IsNullOrEmpty(job.Job.LegacyEngine) ?
                this.routerProxy.MakeProxy(localRouterName) :
                this.routerProxy.MakeProxy(job.Job.LegacyEngine))
            {
                // Set when the target router does not know the job, whether the error arrives as a
                // local exception or as a WCF fault that carries it.
                bool justRetry = false;
                try
                {
                    routerProxy.UpdateJob(jobId, job, executeImmediately);
                    // Tracking is updated only after the remote update succeeds.
                    store.TrackUpdatedJob(jobId, job, routerProxy);
                }
                catch (JobNotFoundException)
                {
                    justRetry = true;
                }
                catch (FaultException<JobNotFoundException>)
                {
                    justRetry = true;
                }

                if (justRetry == true)
                {
                    // Looks up the router where the store last recorded the job.
                    using (IJobExecutionRouterProxy retryRouterProxy = this.routerProxy
                        .MakeProxy(store.GetJobRouterUri(jobId).Host))
                    {
                        // Routers are compared by the text of their URIs. Example: the update went
                        // to the local router but the store places the job on another router, so
                        // the job is removed there and its tracking dropped. If both URIs match,
                        // nothing is removed.
                        if (routerProxy.RouterUri().ToString() != retryRouterProxy.RouterUri().ToString())
                        {
                            // need to kill it on wherever it was before
                            retryRouterProxy.RemoveJob(jobId);
                            store.RemoveTrackedJob(jobId, retryRouterProxy);
                        }
                    }
                    // Thrown in every not-found case, including after a removal, so the caller
                    // always sees the update as failed.
                    throw new JobNotFoundException(jobId);
                }
            }
        }


        public void UpdatePolicy(XmlElement policy)
        {
            if (policy == null)
            {
                throw new ArgumentNullException("policy");
            }
            
            // Policies are updated through the local router only.
            using (IJobExecutionRouterProxy routerProxy = this.routerProxy.MakeProxy(localRouterName))
            {
                routerProxy.UpdatePolicy(policy);
            }
        }

        #endregion
    }
}
