/*
 * Holds volume statistics in bytes together with raw performance counter fields, plus two flags
 * that tell which of the two groups a poll filled. A new instance marks statistics as polled and
 * performance as not polled, so a poller that also collects counters must set PerformancePolled
 * itself. ToString lists every value before the inherited descriptor and poller text.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.Results
{
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "VolumeStatisticsResultBase")]
	public class VolumeStatisticsResultBase : VolumeResultBase
	{
		/// <summary>
		/// These defaults apply to subclasses that never touch the flags, such as the WMI copy from
		/// a memory result, which only fills size data.
		/// </summary>
		public VolumeStatisticsResultBase()
		{
			StatisticsPolled = true;
			PerformancePolled = false;
		}

		/// <summary>
		/// Disk Size(Bytes)
		/// </summary>
		[DataMember]
		public ulong Size { get; set; }

		/// <summary>
		/// Used storage(Bytes)
		/// </summary>
		[DataMember]
		public ulong UsedSpace { get; set; }

		/// <summary>
		/// Allocation Failures
		/// </summary>
		[DataMember]
		public long AllocationFailures { get; set; }

		[DataMember]
		public bool StatisticsPolled { get; set; }

		/// <summary>
		/// Stays false unless a poller sets it, which marks the counter fields below as unfilled.
		/// </summary>
		[DataMember]
		public bool PerformancePolled { get; set; }

		[DataMember]
		public ulong AvgDiskQueueLength { get; set; }

		[DataMember]
		public uint AvgDiskSecPerTransfer { get; set; }

		[DataMember]
		public uint AvgDiskSecPerTransferBase { get; set; }

		[DataMember]
		public uint DiskReadsPerSec { get; set; }

		[DataMember]
		public uint DiskWritesPerSec { get; set; }

		/// <summary>
		/// FrequencyPerfTime, TimestampPerfTime and TimestampSys100NS are stored as raw timestamps;
		/// no rate is derived from them in this class.
		/// </summary>
		[DataMember]
		public ulong FrequencyPerfTime { get; set; }

		[DataMember]
		public ulong TimestampPerfTime { get; set; }

		[DataMember]
		public ulong TimestampSys100NS { get; set; }

		public override string ToString()
		{
			var volumeResult = base.ToString();
			return $"Volumesize:{Size},VolumeUsed:{UsedSpace},AllocationFailures:{AllocationFailures},AvgDiskQueueLength:{AvgDiskQueueLength},AvgDiskSecPerTransfer:{AvgDiskSecPerTransfer},AvgDiskSecPerTransferBase:{AvgDiskSecPerTransferBase},DiskReadsPerSec:{DiskReadsPerSec},DiskWritesPerSec:{DiskWritesPerSec},FrequencyPerfTime:{FrequencyPerfTime},TimestampPerfTime:{TimestampPerfTime},TimestampSys100NS:{TimestampSys100NS},StatisticsPolled:{StatisticsPolled},PerformancePolled:{PerformancePolled},{volumeResult}";
		}
	}
}
