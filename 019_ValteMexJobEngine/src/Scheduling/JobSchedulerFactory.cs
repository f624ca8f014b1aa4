using System;
using System.IO;
using ValteMex.JobEngine.Engine;
using ValteMex.JobEngine.Throttling;
using System.Threading;
using System.ServiceModel;
using ValteMex.JobEngine.JobStates;

using ValteMex.JobEngine.Configuration;
namespace ValteMex.JobEngine.Scheduling
{
    /// <summary>
    /// Each call builds a fresh engine, result dispatcher, DAL and throttle cache set.
    /// </summary>
    public static class JobSchedulerFactory
    {
        private static readonly Logging.Log log = new Logging.Log();

        public static IJobSchedulerEngine Make()
        {
            // No dispatch filters are installed.
            DispatchingFilterBase[] dispatchFilters = { };

            ICredentialHandler credentialHandler = CredentialHandlerFactory.Create();

            IJobEngine jobEngine = JobEngineFactory.Make(credentialHandler);

            // Created unsignaled and passed to both the result dispatcher and the scheduler.
            ManualResetEvent dispatcherResetEvent = new ManualResetEvent(false);

            // Cached results go under the machine-wide common application data folder, shared by
            // all users.
            string dispatcherResultCachePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Valtemex\JobEngine.v2\SchedulerResults");
            ResultDispatcher resultDispatcher = new ResultDispatcher(
                dispatcherResetEvent,
                new VolatileResultStore(dispatcherResultCachePath),
                TimeSpan.FromSeconds(1),
                JobSchedulerSettings.GetSection().ResultDispatcherBytesThreshold,
                JobSchedulerSettings.GetSection().ResultDispatcherThreadCount
                );

            //Start removing job records after 15 minutes
            Singleton<ScheduledOperationManager>.Instance.Add("DeleteOldJobExecutions",
                 jobEngine.DeleteOldJobExecutions, TimeSpan.FromMinutes(15));

            IScheduledJobDAL scheduledJobDAL = new ScheduledJobDAL();

            IThrottleGroupCache throttleGroupCache = new ThrottleGroupCache();
            IUnitWeightProvider unitWeightProvider = new UnitWeightProvider();
            IThrottleScaleFactorCalculator scaleFactorCalculator = new ThrottleScaleFactorCalculator(scheduledJobDAL, throttleGroupCache, unitWeightProvider);
            // Unit weights are refreshed on the configured interval rather than per scheduling
            // pass.
            Singleton<ScheduledOperationManager>.Instance.Add("UnitWeightRefreshInterval", unitWeightProvider.Refresh, ThrottleSettings.GetSection().UnitWeightRefreshInterval);
            

            // The scale factor calculator and the scheduler share the same DAL and throttle group
            // cache instances.
            JobScheduler jobScheduler = new JobScheduler(new ScheduledJobStore(scheduledJobDAL), jobEngine,dispatchFilters,
                credentialHandler, resultDispatcher, dispatcherResetEvent, scaleFactorCalculator, throttleGroupCache, new JobStateManager());

            return jobScheduler;
        }
    }//class JobSchedulerFactory
}
