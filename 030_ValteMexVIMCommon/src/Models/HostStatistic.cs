/*
 * Defines a serializable per-sample host performance record. HostStatisticKey pairs a host ID with
 * a sample time. HostStatistic carries VM counts, network, CPU and memory min/max/avg metrics, and
 * platform flags for that sample. The constructor builds the key, and HostId and SampleTime read
 * back through it.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	[Serializable]
	[DataContract(Name = "HostStatisticKey", Namespace = "http://schemas.valtemex.example/2008/Virtualization")]
	public class HostStatisticKey
	{
		public HostStatisticKey(int hostId, DateTime sampleTime)
		{
			HostId = hostId;
			SampleTime = sampleTime;
		}
		[DataMember]
		public int HostId { get; set; }
		[DataMember]
		public DateTime SampleTime { get; set; }
	}

	[Serializable]
	[DataContract(Name = "HostStatistic", Namespace = "http://schemas.valtemex.example/2008/Virtualization")]
	public class HostStatistic
	{
		/// <summary>
		/// This is the only constructor, so code must supply a host and a time.
		/// DataContractSerializer bypasses it when deserializing.
		/// </summary>
		public HostStatistic(int hostId, DateTime sampleTime)
		{
			Id = new HostStatisticKey(hostId, sampleTime);
		}

		[DataMember]
		public HostStatisticKey Id { get; set; }

		[DataMember]
		public int? NodeID {get; set; }
		[DataMember]
		public int VmCount {get; set; }

		[DataMember]
		public int VmRunningCount { get; set; }

		[DataMember]
		public MinMaxAvgValue NetworkUtilization { get => _networkUtilization; set => _networkUtilization = value; }
		[DataMember]
		public MinMaxAvgValue NetworkUsageRate { get => _networkUsageRate; set => _networkUsageRate = value; }
		[DataMember]
		public MinMaxAvgValue NetworkTransmitRate { get => _networkTransmitRate; set => _networkTransmitRate = value; }
		[DataMember]
		public MinMaxAvgValue NetworkReceiveRate { get => _networkReceiveRate; set => _networkReceiveRate = value; }
		[DataMember]
		public MinMaxAvgValue CpuLoad { get => _cpuLoad; set => _cpuLoad = value; }
		[DataMember]
		public MinMaxAvgValue CpuUsageMHz { get => _cpuUsageMHz; set => _cpuUsageMHz = value; }
		/// <summary>
		/// _memoryGranted has no initializer. Unlike the other network, CPU and memory metrics,
		/// MemoryGranted is therefore null until assigned.
		/// </summary>
		[DataMember]
		public MinMaxAvgValue MemoryGranted { get => _memoryGranted; set => _memoryGranted = value; }
		[DataMember]
		public MinMaxAvgValue MemUsage { get => _memUsage; set => _memUsage = value; }
		[DataMember]
		public MinMaxAvgValue MemUsageMB { get => _memUsageMb; set => _memUsageMb = value; }
		/// <summary>
		/// MemorySize is a plain long here, while the usage figures are MinMaxAvgValue aggregates.
		/// </summary>
		[DataMember]
		public long MemorySize { get; set; }

		[DataMember]
		public VirtualizationPlatform Platform { get; set; }
		[DataMember]
		public bool IsVManData { get; set; }

		/// <summary>
		/// The swap and ballooning metrics are auto-properties without initializers, so they also
		/// start null.
		/// </summary>
		[DataMember] 
		public MinMaxAvgValue MemSwapIn { get;set; }

		[DataMember]
		public MinMaxAvgValue MemSwapOut { get; set; }

		[DataMember] 
		public MinMaxAvgValue MemBallooning { get; set; }

		[DataMember] 
		public MinMaxAvgValue MemPagesSwapRate { get; set; }

		/// <summary>
		/// Neither shortcut is a data member. Both throw if Id has been set to null.
		/// </summary>
		public int HostId => Id.HostId;
		public DateTime SampleTime => Id.SampleTime;

		/// <summary>
		/// The initializers give each constructed sample its own empty metric objects. They do not
		/// run on deserialization.
		/// </summary>
		private MinMaxAvgValue _memoryGranted;
		private MinMaxAvgValue _cpuLoad = new MinMaxAvgValue();
		private MinMaxAvgValue _cpuUsageMHz = new MinMaxAvgValue();
		private MinMaxAvgValue _memUsage = new MinMaxAvgValue();
		private MinMaxAvgValue _memUsageMb = new MinMaxAvgValue();
		private MinMaxAvgValue _networkReceiveRate = new MinMaxAvgValue();
		private MinMaxAvgValue _networkTransmitRate = new MinMaxAvgValue();
		private MinMaxAvgValue _networkUsageRate = new MinMaxAvgValue();
		private MinMaxAvgValue _networkUtilization = new MinMaxAvgValue();
	}
}
