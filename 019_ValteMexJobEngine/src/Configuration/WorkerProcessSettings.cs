using System;
using System.Configuration;

namespace ValteMex.JobEngine.Configuration
{
    /// <summary>
    /// Settings of the worker side, read from the "workerProcessSettings" section, with code
    /// defaults for every attribute left out.
    /// </summary>
    internal sealed class WorkerProcessSettings : ConfigurationSection
    {
        internal static string ConfigurationFile = string.Empty;

        public static WorkerProcessSettings GetSection()
        {
            return ConfigurationSectionResolver<WorkerProcessSettings>.Resolve(ConfigurationFile, "workerProcessSettings", JobEngineSettings.ServiceOperationMode);
        }

        [ConfigurationProperty("jobMonitoringPeriod", DefaultValue = "00:00:01", IsRequired = false)]
        public TimeSpan JobMonitoringPeriod
        {
            get { return (TimeSpan)this["jobMonitoringPeriod"]; }
        }

        /// <summary>
        /// Remoting lease of the objects a job talks to across the application domain boundary.
        /// </summary>
        [ConfigurationProperty("objectLifetimeLease", DefaultValue = "00:05:00", IsRequired = false)]
        public TimeSpan ObjectLifetimeLease
        {
            get { return (TimeSpan)this["objectLifetimeLease"]; }
        }

        [ConfigurationProperty("recurringJobInterleave", DefaultValue = "10", IsRequired = false)]
        public int RecurringJobInterleave
        {
            get { return (int)this["recurringJobInterleave"]; }
        }

        [ConfigurationProperty("requireNetworkConnectivity", DefaultValue = false, IsRequired = false)]
        public bool RequireNetworkConnectivity
        {
            get { return (bool)this["requireNetworkConnectivity"]; }
        }

        /// <summary>
        /// A single result stream up to this size goes back inside the job result; larger results
        /// are fetched as named streams.
        /// </summary>
        [ConfigurationProperty("sendReponseAsStreamThreshold", DefaultValue = "65536", IsRequired = false)]
        public int SendReponseAsStreamThreshold
        {
            get { return (int)this["sendReponseAsStreamThreshold"]; }
        }

        [ConfigurationProperty("thresholdStreamByteThreshold", DefaultValue = "131072", IsRequired = false)]
        public int ThresholdStreamByteThreshold
        {
            get { return (int)this["thresholdStreamByteThreshold"]; }
        }

        [ConfigurationProperty("thresholdStateByteThreshold", DefaultValue = "300", IsRequired = false)]
        public int ThresholdStateByteThreshold
        {
            get { return (int)this["thresholdStateByteThreshold"]; }
        }
    }
}
