/*
 * Reads the job engine's settings from a .NET configuration section, taken either from the
 * application's own configuration or from the file named in ConfigurationFile. The resolver first
 * looks up the plain section name, then the name suffixed with the operation mode. If neither
 * exists, it returns a shared instance built with the parameterless constructor, so every property
 * reports its declared DefaultValue. The parameterless GetSection reads the static
 * ConfigurationFile and ServiceOperationMode, so these must be set before settings are read.
 * RefreshDefault replaces the shared fallback, which matters because several properties have
 * setters that change whichever instance was returned.
 */
using System;
using System.Configuration;
using System.Globalization;

using ValteMex.JobEngine.ServiceProcess;

namespace ValteMex.JobEngine.Configuration
{
	/// <summary>
	/// Generic lookup for any configuration section type; each closed type such as
	/// ConfigurationSectionResolver&lt;JobEngineSettings&gt; keeps its own static fallback
	/// instance.
	/// </summary>
	internal static class ConfigurationSectionResolver<T> where T : ConfigurationSection, new()
	{
		/// <summary>
		/// Discards the current fallback, including any values written into it through property
		/// setters, and replaces it with a fresh instance carrying only declared defaults.
		/// </summary>
		internal static void RefreshDefault()
		{
			defaultSettings = new T();
		}

		/// <summary>
		/// Returned by reference to every caller whose lookup finds no section, so a change made
		/// through one caller is seen by all the others until RefreshDefault runs.
		/// </summary>
		private static T defaultSettings = new T();

		internal static T Resolve(
			string configurationFile,
			string sectionName,
			ServiceOperationMode mode)
		{
			T settings;
			// A null or empty file name means the running application's own configuration file is
			// searched.
			if (String.IsNullOrEmpty(configurationFile))
			{
				// The cast throws InvalidCastException if a section with this name exists but is
				// declared with a different section type.
				settings = (T) ConfigurationManager.GetSection(sectionName);
				if (settings == null)
				{
					// Mode-specific fallback name: for section "jobEngineSettings" and mode Full
					// this looks up "jobEngineSettings_Full", because an enum formats as its
					// member name.
					settings = (T) ConfigurationManager.GetSection(String.Format(CultureInfo.InvariantCulture,
						"{0}_{1}", sectionName, mode));
				}
			}
			else
			{
				// Maps an explicit file path so the lookup reads that file instead of the
				// application's configuration.
				var map = new ExeConfigurationFileMap {ExeConfigFilename = configurationFile};
				settings = (T) ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None)
					.GetSection(sectionName);
				if (settings == null)
				{
					// Same mode-suffixed fallback as above, applied to the mapped file.
					settings = (T) ConfigurationManager.OpenMappedExeConfiguration(map,
							ConfigurationUserLevel.None)
						.GetSection(String.Format(CultureInfo.InvariantCulture, "{0}_{1}", sectionName, mode));
				}
			}
			
			// No section under either name yields the shared default instance rather than null, so
			// callers never need a null check.
			return settings ?? defaultSettings;
		}
	}


	public sealed class JobEngineSettings : ConfigurationSection
	{
		/// <summary>
		/// Empty means GetSection reads the application's own configuration; any other value is
		/// treated as a configuration file path.
		/// </summary>
		internal static string ConfigurationFile = String.Empty;

		/// <summary>
		/// Mode used by the parameterless GetSection to build the suffixed fallback section name.
		/// </summary>
		internal static ServiceOperationMode ServiceOperationMode { get; set; } = ServiceOperationMode.Full;

		internal static void RefreshDefault()
		{
			ConfigurationSectionResolver<JobEngineSettings>.RefreshDefault();
		}

		public static JobEngineSettings GetSection()
		{
			return GetSection(ServiceOperationMode);
		}

		internal static JobEngineSettings GetSection(ServiceOperationMode operationMode)
		{
			return ConfigurationSectionResolver<JobEngineSettings>.Resolve(
				ConfigurationFile,
				"jobEngineSettings", 
				operationMode);
		}

		/// <summary>
		/// Derived rather than configured: true only when more than one worker process is allowed,
		/// which is the case with the default of 3.
		/// </summary>
		public bool UseWorkerProcessWcfCommunication => MaxWorkerProcess > 1;

		[ConfigurationProperty("maxWorkerProcess", DefaultValue = "3", IsRequired = false)]
		public int MaxWorkerProcess
		{
			get { return (int)this["maxWorkerProcess"]; }
		}

		[ConfigurationProperty("maxJobThreadsPerWorkerProcess", DefaultValue = "100", IsRequired = false)]
		public int MaxJobThreadsPerWorkerProcess
		{
			get { return (int)this["maxJobThreadsPerWorkerProcess"]; }
		}

		[ConfigurationProperty("maxJobThreadsPerWorkerProcess64", DefaultValue = "1000", IsRequired = false)]
		public int MaxJobThreadsPerWorkerProcess64
		{
			get { return (int)this["maxJobThreadsPerWorkerProcess64"]; }
		}

		/// <summary>
		/// Default is 30 seconds.
		/// </summary>
		[ConfigurationProperty("jobHungTimeout", DefaultValue = "00:00:30", IsRequired = false)]
		public TimeSpan JobHungTimeout
		{
			get { return (TimeSpan)this["jobHungTimeout"]; }
		}

		[ConfigurationProperty("maxHungJobs", DefaultValue = "1", IsRequired = false)]
		public int MaxHungJobs
		{
			get { return (int)this["maxHungJobs"]; }
		}

		/// <summary>
		/// Default "5.00:00:00" parses as five days.
		/// </summary>
		[ConfigurationProperty("maxWorkerProcessLogFileAge", DefaultValue = "5.00:00:00", IsRequired = false)]
		public TimeSpan MaxWorkerProcessLogFileAge
		{
			get { return (TimeSpan)this["maxWorkerProcessLogFileAge"]; }
		}

		/// <summary>
		/// Default 131072 bytes is 128 KiB.
		/// </summary>
		[ConfigurationProperty("thresholdStreamByteThreshold", DefaultValue = "131072", IsRequired = false)]
		public int ThresholdStreamByteThreshold
		{
			get { return (int)this["thresholdStreamByteThreshold"]; }
		}

		/// <summary>
		/// Default is one second.
		/// </summary>
		[ConfigurationProperty("workerMonitoringPeriod", DefaultValue = "00:00:01.0000000", IsRequired = false)]
		public TimeSpan WorkerMonitoringPeriod
		{
			get { return (TimeSpan)this["workerMonitoringPeriod"]; }
		}

		[ConfigurationProperty("workerProcessMultiThreaded", DefaultValue = "true", IsRequired = false)]
		public bool WorkerProcessMultiThreaded
		{
			get { return (bool)this["workerProcessMultiThreaded"]; }
			set { this["workerProcessMultiThreaded"] = value; }
		}

		[ConfigurationProperty("recurringJobInterleave", DefaultValue = "10", IsRequired = false)]
		public int RecurringJobInterleave
		{
			get { return (int)this["recurringJobInterleave"]; }
		}

		[ConfigurationProperty("jobExecutionRetention", DefaultValue = "01:00:00", IsRequired = false)]
		public TimeSpan JobExecutionRetention
		{
			get { return (TimeSpan)this["jobExecutionRetention"]; }
		}

		[ConfigurationProperty("jobErrorSuppressionInterval", DefaultValue = "01:00:00", IsRequired = false)]
		public TimeSpan JobErrorSuppressionInterval
		{
			get { return (TimeSpan)this["jobErrorSuppressionInterval"]; }
		}

		[ConfigurationProperty("jobErrorSuppressionCleanupInterval", DefaultValue = "00:05:00", IsRequired = false)]
		public TimeSpan JobErrorSuppressionCleanupInterval
		{
			get { return (TimeSpan)this["jobErrorSuppressionCleanupInterval"]; }
		}

		[ConfigurationProperty("checkOrionPackageInterval", DefaultValue = "00:01:00", IsRequired = false)]
		public TimeSpan CheckOrionPackageInterval
		{
			get { return (TimeSpan)this["checkOrionPackageInterval"]; }
		}

		[ConfigurationProperty("jobExecutionEnabled", DefaultValue = "false", IsRequired = false)]
		public bool JobExecutionEnabled
		{
			get { return (bool)this["jobExecutionEnabled"]; }
		}

		[ConfigurationProperty("idleWorkerTimeout", DefaultValue = "00:10:00", IsRequired = false)]
		public TimeSpan IdleWorkerTimeout
		{
			get { return (TimeSpan)this["idleWorkerTimeout"]; }
		}

		/// <summary>
		/// Exposes the base class's protected name indexer to the rest of the assembly, so other
		/// code can read or write any attribute by name, even one without a typed setter.
		/// </summary>
		internal object this[string name]
		{
			get { return base[name]; }
			set { base[name] = value; }
		}

		/// <summary>
		/// Default -1; the value is passed through without interpretation here.
		/// </summary>
		[ConfigurationProperty("jobExecutionMaxThreadCount", DefaultValue = "-1", IsRequired = false)]
		public int JobExecutionMaxThreadCount
		{
			get { return (int)this["jobExecutionMaxThreadCount"]; }
			set { this["jobExecutionMaxThreadCount"] = value; }
		}

		[ConfigurationProperty("jobExecutionPluginConcurrency", DefaultValue = "1", IsRequired = false)]
		public int JobExecutionPluginConcurrency
		{
			get { return (int)this["jobExecutionPluginConcurrency"]; }
			set { this["jobExecutionPluginConcurrency"] = value; }
		}

		[ConfigurationProperty("emptyDatabaseFileName", DefaultValue = "JobEngine35 - Blank.db", IsRequired = false)]
		public string EmptyDatabaseFileName
		{
			get { return (string)this["emptyDatabaseFileName"]; }
			set { this["emptyDatabaseFileName"] = value; }
		}

        /// <summary>
        /// Unlike most attributes here, the default is given as a typed bool rather than a string.
        /// </summary>
        [ConfigurationProperty("forceSeparateWorkersOnAgent", DefaultValue = false, IsRequired = false)]
		public bool ForceSeparateWorkersOnAgent
		{
			get { return (bool)this["forceSeparateWorkersOnAgent"]; }
			set {this["forceSeparateWorkersOnAgent"] = value;}

		}
        [ConfigurationProperty("unresponsiveRouterTimeout", DefaultValue = "12:00:00", IsRequired = false)]
        public TimeSpan UnresponsiveRouterTimeout
        {
            get { return (TimeSpan)this["unresponsiveRouterTimeout"]; } 
        }

		/// <summary>
		/// The typed UInt16 default means a configured value outside 0 to 65535 cannot be
		/// represented.
		/// </summary>
		[ConfigurationProperty("minCustomWorkerPortNumber", DefaultValue = (UInt16)(49152), IsRequired = false)]
		public UInt16 MinCustomWorkerPortNumber
		{
			get { return (UInt16)this["minCustomWorkerPortNumber"]; }
		}

		[ConfigurationProperty("maxCustomWorkerPortNumber", DefaultValue = (UInt16)(65535), IsRequired = false)]
		public UInt16 MaxCustomWorkerPortNumber
		{
			get { return (UInt16)this["maxCustomWorkerPortNumber"]; }
		}

		[ConfigurationProperty("useGlobalAssemblyResolver", DefaultValue = true, IsRequired = false)]
		public bool UseGlobalAssemblyResolver
		{
			get { return (bool)this["useGlobalAssemblyResolver"]; }
		}
	}
}
