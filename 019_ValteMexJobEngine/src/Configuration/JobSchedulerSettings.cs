/*
 * Exposes the job scheduler's settings as a configuration section named "jobSchedulerSettings",
 * where each instance property reads one attribute through the indexer and falls back to its
 * declared default. The static ServiceOperationMode and ConfigurationFile decide how and from
 * which file GetSection resolves the section through ConfigurationSectionResolver. RefreshDefault
 * puts both statics back to Full and an empty file, then has the resolver refresh its default, so
 * later GetSection calls resolve with those values.
 */
using System;
using System.Configuration;
using ValteMex.JobEngine.ServiceProcess;

namespace ValteMex.JobEngine.Configuration
{
	/// <summary>
	/// Configuration settings for the Job Engine.
	/// </summary>
	internal sealed class JobSchedulerSettings : ConfigurationSection
	{
		/// <summary>
		/// Resets the statics before the resolver refresh, so the refreshed default is resolved
		/// with Full mode and an empty file path.
		/// </summary>
		internal static void RefreshDefault()
		{
			ServiceOperationMode = ServiceOperationMode.Full;
			ConfigurationFile = string.Empty;

			ConfigurationSectionResolver<JobSchedulerSettings>.RefreshDefault();
		}

		public static JobSchedulerSettings GetSection()
		{
			// Reads the current statics on every call, so anything that changes them must do so
			// before calling this method.
			return ConfigurationSectionResolver<JobSchedulerSettings>.Resolve(ConfigurationFile, "jobSchedulerSettings", ServiceOperationMode);
		}

		private static ServiceOperationMode _serviceOperationMode = ServiceOperationMode.Full;

		internal static ServiceOperationMode ServiceOperationMode {
			get { return _serviceOperationMode; }
			set { _serviceOperationMode = value; }
		}

		/// <summary>
		/// Passed unchanged to the resolver and read and written with no lock.
		/// </summary>
		internal static string ConfigurationFile = string.Empty;


		[ConfigurationProperty("jobExecutionMode", DefaultValue = JobExecutionMode.Range, IsRequired = false)]
		public JobExecutionMode JobExecutionMode => (JobExecutionMode)this["jobExecutionMode"];

		/// <summary>
		/// String defaults such as "60" are converted by the configuration system to the property's
		/// int type.
		/// </summary>
		[ConfigurationProperty("oldResultsThreshold", DefaultValue = "60", IsRequired = false)]
		public int OldResultsThreshold => (int)this["oldResultsThreshold"];

		[ConfigurationProperty("journalingEnabled", DefaultValue = false, IsRequired = false)]
		public bool JournalingEnabled => (bool)this["journalingEnabled"];

		/// <summary>
		/// The default "01:00:00" parses as a TimeSpan of one hour.
		/// </summary>
		[ConfigurationProperty("journalEntryRetention", DefaultValue = "01:00:00", IsRequired = false)]
		public TimeSpan JournalEntryRetention => (TimeSpan)this["journalEntryRetention"];

		[ConfigurationProperty("certificateBasedProtection", DefaultValue = true, IsRequired = false)]
		public bool CertificateBasedProtection => (bool)this["certificateBasedProtection"];

		[ConfigurationProperty("certificateFindPattern", DefaultValue = "CN=ValteMex-NTM", IsRequired = false)]
		public string CertificateFindPattern => (string)this["certificateFindPattern"];

		/// <summary>
		/// Items are added with "nodeSource" elements and kept as a BasicMap collection.
		/// </summary>
		[ConfigurationProperty("nodeSources", IsDefaultCollection = false)]
		[ConfigurationCollection(typeof(NodeSourceElementCollection), CollectionType = ConfigurationElementCollectionType.BasicMap, AddItemName = "nodeSource")]
		public NodeSourceElementCollection NodeSources => (NodeSourceElementCollection)base["nodeSources"];

		[ConfigurationProperty("recurringJobInterleave", DefaultValue = "10", IsRequired = false)]
		public int RecurringJobInterleave => (int)this["recurringJobInterleave"];

		[ConfigurationProperty("resultDispatcherBytesThreshold", DefaultValue = "500000", IsRequired = false)]
		public int ResultDispatcherBytesThreshold => (int)this["resultDispatcherBytesThreshold"];

		[ConfigurationProperty("resultDispatcherThreadCount", DefaultValue = "2", IsRequired = false)]
		public int ResultDispatcherThreadCount => (int)this["resultDispatcherThreadCount"];

		[ConfigurationProperty("jobExectuionCount", DefaultValue = "100", IsRequired = false)]
		public int JobExectuionCount => (int)this["jobExectuionCount"];

		[ConfigurationProperty("deleteOldJobStatesInterval", DefaultValue = "00:15:00", IsRequired = false)]
		public TimeSpan DeleteOldJobStatesInterval => (TimeSpan)this["deleteOldJobStatesInterval"];

		/// <summary>
		/// The default "1.00:00:00" parses as one day.
		/// </summary>
		[ConfigurationProperty("agentJobsTTLExtension", DefaultValue = "1.00:00:00", IsRequired = false)]
		public TimeSpan AgentJobsTTLExtension => (TimeSpan)this["agentJobsTTLExtension"];

		/// <summary>
		/// Passes straight through to the base indexer, so other code in the assembly can read or
		/// overwrite any attribute by name.
		/// </summary>
		internal object this[string name]
		{
			get { return base[name]; }
			set { base[name] = value; }
		}
	}
}
