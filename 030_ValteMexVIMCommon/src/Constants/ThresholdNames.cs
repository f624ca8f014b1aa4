/*
 * Threshold name keys, grouped by monitored object type in nested static classes. Each key is a
 * dotted string whose prefix names the object type and whose last segment names the statistic.
 * Because of this, the same member name, such as CPULoad, maps to a different key in each group
 * and must always be qualified by its class.
 */
namespace ValteMex.VIM.Common.Constants
{
	public static class ThresholdNames
	{
		/// <summary>
		/// The only group whose prefix starts with Cloud.Aws rather than VIM.
		/// </summary>
		public static class CloudAwsInstance
		{
			public const string DiskReadInBytesPerSecond = "Cloud.Aws.Instances.Stats.DiskReadInBytesPerSecond";
			public const string DiskWriteInBytesPerSecond = "Cloud.Aws.Instances.Stats.DiskWriteInBytesPerSecond";
			public const string NetworkReceiveRate = "Cloud.Aws.Instances.Stats.NetworkReceiveRate";
			public const string NetworkTransmitRate = "Cloud.Aws.Instances.Stats.NetworkTransmitRate";
			/// <summary>
			/// This key is separate from the receive and transmit keys above, and a key of the same
			/// name also exists under VirtualMachine.
			/// </summary>
			public const string NetworkUsageRate = "Cloud.Aws.Instances.Stats.NetworkUsageRate";
			/// <summary>
			/// IOPS keys also appear under DataStore and VirtualMachine, each with its own prefix.
			/// </summary>
			public const string IOPSTotal = "Cloud.Aws.Instances.Stats.IOPSTotal";
			public const string IOPSRead = "Cloud.Aws.Instances.Stats.IOPSRead";
			public const string IOPSWrite = "Cloud.Aws.Instances.Stats.IOPSWrite";
			public const string CPULoad = "Cloud.Aws.Instances.Stats.CPULoad";
		}

		/// <summary>
		/// Cluster and Host share CPULoad and MemUsage; Host adds NetworkUtilization.
		/// </summary>
		public static class Cluster
		{
			public const string CPULoad = "VIM.Clusters.Stats.CPULoad";
			public const string MemUsage = "VIM.Clusters.Stats.MemUsage";
		}

		public static class DataStore
		{
			public const string IOPSTotal = "VIM.Datastores.Stats.IOPSTotal";
			public const string IOPSRead = "VIM.Datastores.Stats.IOPSRead";
			public const string IOPSWrite = "VIM.Datastores.Stats.IOPSWrite";
			/// <summary>
			/// Latency keys exist only in the DataStore and VirtualMachine groups.
			/// </summary>
			public const string LatencyTotal = "VIM.Datastores.Stats.LatencyTotal";
			public const string LatencyRead = "VIM.Datastores.Stats.LatencyRead";
			public const string LatencyWrite = "VIM.Datastores.Stats.LatencyWrite";
			public const string SpaceUsage = "VIM.Datastores.Stats.SpaceUsage";
		}

		public static class Host
		{
			public const string CPULoad = "VIM.Hosts.Stats.CPULoad";
			public const string MemUsage = "VIM.Hosts.Stats.MemUsage";
			public const string NetworkUtilization = "VIM.Hosts.Stats.NetworkUtilization";
		}

		/// <summary>
		/// The largest group, adding CPUReady and latency keys to the shared load and IOPS names.
		/// </summary>
		public static class VirtualMachine
		{
			public const string CPULoad = "VIM.VirtualMachines.Stats.CPULoad";
			public const string MemUsage = "VIM.VirtualMachines.Stats.MemUsage";
			public const string CPUReady = "VIM.VirtualMachines.Stats.CPUReady";
			public const string IOPSTotal = "VIM.VirtualMachines.Stats.IOPSTotal";
			public const string IOPSRead = "VIM.VirtualMachines.Stats.IOPSRead";
			public const string IOPSWrite = "VIM.VirtualMachines.Stats.IOPSWrite";
			public const string LatencyTotal = "VIM.VirtualMachines.Stats.LatencyTotal";
			public const string LatencyRead = "VIM.VirtualMachines.Stats.LatencyRead";
			public const string LatencyWrite = "VIM.VirtualMachines.Stats.LatencyWrite";
			public const string NetworkUsageRate = "VIM.VirtualMachines.Stats.NetworkUsageRate";
		}
	}
}
