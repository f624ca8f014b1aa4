using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Pollers.Volumes.Results
{
	/// <summary>
	/// SNMP statistics in bytes: unit counts are already multiplied by the allocation unit size.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "SnmpVolumeStatisticResult")]
	public class SnmpVolumeStatisticResult : SnmpVolumeResult
	{
		/// <summary>
		/// Disk Size(Bytes)
		/// </summary>
		[DataMember]
		public long VolumeSize { get; set; }
		/// <summary>
		/// Used storage(Bytes)
		/// </summary>
		[DataMember]
		public long VolumeUsed { get; set; }

		/// <summary>
		/// Allocation Failures
		/// </summary>
		[DataMember]
		public long AllocationFailures { get; set; }
	}
}
