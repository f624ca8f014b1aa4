/*
 * Wires up a new job scheduler on each Create call. Each call builds a credential handler, a job
 * engine, a volatile result store under the common application data folder, and a result
 * dispatcher that shares one reset event with the scheduler. Each call also registers a periodic
 * cleanup of old job executions with the shared operation manager. The nested data access class
 * merges throttle job descriptions from the local store and the router tracking cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ValteMex.JobEngine.Engine;
using ValteMex.JobEngine.Throttling;
using System.Threading;
using System.ServiceModel;
using ValteMex.JobEngine.JobStates;
using ValteMex.JobEngine.Routing;
using ValteMex.JobEngine.Configuration;

namespace ValteMex.JobEngine.Scheduling
{
    /// <summary>
    /// Each call builds a fresh engine, result dispatcher and scheduler over the shared job store,
    /// throttle cache and throttle calculator.
    /// </summary>
    public class JobSchedulerFactory : IJobSchedulerEngineFactory
    {
        private static readonly Logging.Log log = new Logging.Log();

        private readonly IScheduledJobDAL scheduledJobDAL;
        private readonly IThrottleGroupCache throttleGroupCache;
        private readonly IThrottleScaleFactorCalculator scaleFactorCalculator;
        private readonly IJobResultsProcessor[] resultsProcessors;

        /// <summary>
        /// Results processors are registered only where results go out through the agent; without
        /// one they go to each job's notification address.
        /// </summary>
        public JobSchedulerFactory(IScheduledJobDAL scheduledJobDAL, IThrottleGroupCache throttleGroupCache,
            IThrottleScaleFactorCalculator scaleFactorCalculator, IJobResultsProcessor[] resultsProcessors)
        {
            // Null dependencies are rejected here so Create can use them without checks; an empty
            // results-processor array is accepted.
            if (scheduledJobDAL == null) throw new ArgumentNullException("scheduledJobDAL");
            if (throttleGroupCache == null) throw new ArgumentNullException("throttleGroupCache");
            if (scaleFactorCalculator == null) throw new ArgumentNullException("scaleFactorCalculator");
            if (resultsProcessors == null) throw new ArgumentNullException("resultsProcessors");

            this.scheduledJobDAL = scheduledJobDAL;
            this.throttleGroupCache = throttleGroupCache;
            this.scaleFactorCalculator = scaleFactorCalculator;
            this.resultsProcessors = resultsProcessors;
        }

        public IJobSchedulerEngine Create(ICredentialHandler customCredentialHandler)
        {
            // No dispatching filters are configured, so the scheduler gets an empty array.
            DispatchingFilterBase[] dispatchFilters = { };

            // A caller-supplied credential handler wins; null falls back to one from
            // CredentialHandlerFactory.
            ICredentialHandler credentialHandler = customCredentialHandler ?? CredentialHandlerFactory.Create();

            IJobEngine jobEngine = JobEngineFactory.Make(credentialHandler);

            // Created unsignaled and given to both the result dispatcher and the scheduler, so
            // both work on the same event.
            ManualResetEvent dispatcherResetEvent = new ManualResetEvent(false);

            // The path lies under the machine-wide common application data folder, so every Create
            // call uses the same directory for its result store.
            string dispatcherResultCachePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Valtemex\JobEngine.v2\SchedulerResults");
            var resultStore = new VolatileResultStore(dispatcherResultCachePath);
            // Besides the store and the event, the dispatcher gets a one-second TimeSpan plus the
            // byte threshold and thread count read from the scheduler settings section.
            ResultDispatcher resultDispatcher = new ResultDispatcher(
                dispatcherResetEvent,
                resultStore,
                TimeSpan.FromSeconds(1),
                JobSchedulerSettings.GetSection().ResultDispatcherBytesThreshold,
                JobSchedulerSettings.GetSection().ResultDispatcherThreadCount
                );

            //Start removing job records after 15 minutes
            Singleton<ScheduledOperationManager>.Instance.Add("DeleteOldJobExecutions",
                 jobEngine.DeleteOldJobExecutions, TimeSpan.FromMinutes(15));

            // The scale factor calculator and the scheduler share the same throttle group cache
            // instance.
            JobScheduler jobScheduler = new JobScheduler(new ScheduledJobStore(scheduledJobDAL), jobEngine, dispatchFilters,
                credentialHandler, resultDispatcher, resultStore, dispatcherResetEvent, scaleFactorCalculator, throttleGroupCache, new JobStateManager(),
                resultsProcessors.FirstOrDefault());

            // Only the first entry of resultsProcessors reaches the scheduler, or null when the
            // array is empty.
            return jobScheduler;
        }

        /// <summary>
        /// Throttling counts the jobs of the local store and the jobs this router placed on other
        /// routers.
        /// </summary>
        internal class InternalThrottleJobDescriptionDAL : IThrottleJobDescriptionDAL
        {
            private readonly IScheduledJobDAL scheduledJobDal;
            private readonly IRouterTrackingStoreCache jobTrackingCache;

            public InternalThrottleJobDescriptionDAL(IScheduledJobDAL scheduledJobDal, IRouterTrackingStoreCache jobTrackingCache)
            {
                // Both sources are required, since GetThrottleJobDescriptions reads from each on
                // every call.
                if (scheduledJobDal == null) throw new ArgumentNullException("scheduledJobDal");
                if (jobTrackingCache == null) throw new ArgumentNullException("jobTrackingCache");

                this.scheduledJobDal = scheduledJobDal;
                this.jobTrackingCache = jobTrackingCache;
            }

            public IEnumerable<ThrottleJobDescription> GetThrottleJobDescriptions()
            {
                // Local store descriptions come first, then the tracking cache's. Entries present
                // in both are kept twice, and ToList reads both sources now rather than on each
                // enumeration.
                return scheduledJobDal.GetThrottleJobDescriptions().Concat(jobTrackingCache.GetThrottleJobDescriptions()).ToList();
            }
        }
    }//class JobSchedulerFactory
}
