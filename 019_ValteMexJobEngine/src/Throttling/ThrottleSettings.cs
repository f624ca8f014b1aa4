using System;
using System.Configuration;
using ValteMex.JobEngine.Configuration;

namespace ValteMex.JobEngine.Throttling
{
    /// <summary>
    /// Throttling settings read from the "throttling" section, with code defaults for every
    /// attribute left out.
    /// </summary>
    internal sealed class ThrottleSettings : ConfigurationSection, IThrottleSettings
    {
        internal static string ConfigurationFile = string.Empty;

        public static ThrottleSettings GetSection()
        {
            return ConfigurationSectionResolver<ThrottleSettings>.Resolve(ConfigurationFile, "throttling", JobEngineSettings.ServiceOperationMode);
        }

        /// <summary>
        /// Highest number of job starts per second; a frequency that would need more is scaled.
        /// </summary>
        [ConfigurationProperty("jobExecutionPerSecondMaximum", DefaultValue = "100", IsRequired = false)]
        public int JobExecutionPerSecondMaximum
        {
            get { return (int)this["jobExecutionPerSecondMaximum"]; }
        }

        [ConfigurationProperty("jobExecutionPerSecondMinimum", DefaultValue = "1", IsRequired = false)]
        public int JobExecutionPerSecondMinimum
        {
            get { return (int)this["jobExecutionPerSecondMinimum"]; }
        }

        /// <summary>
        /// Added to the rate the job weights need, so a burst of one-time jobs still gets through.
        /// </summary>
        [ConfigurationProperty("jobExecutionPerSecondBonus", DefaultValue = "10", IsRequired = false)]
        public int JobExecutionPerSecondBonus
        {
            get { return (int)this["jobExecutionPerSecondBonus"]; }
        }

        [ConfigurationProperty("throttleUnitTime", DefaultValue = "00:00:01", IsRequired = false)]
        public TimeSpan ThrottleUnitTime
        {
            get { return (TimeSpan)this["throttleUnitTime"]; }
        }

        [ConfigurationProperty("unitWeight", DefaultValue = "1.0", IsRequired = false)]
        public double UnitWeight
        {
            get { return (double)this["unitWeight"]; }
        }

        [ConfigurationProperty("unitWeightRefreshInterval", DefaultValue = "00:05:00", IsRequired = false)]
        public TimeSpan UnitWeightRefreshInterval
        {
            get { return (TimeSpan)this["unitWeightRefreshInterval"]; }
        }
    }
}
