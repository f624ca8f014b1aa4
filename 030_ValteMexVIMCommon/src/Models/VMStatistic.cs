/*
 * Holds one virtual machine's performance sample for a single sample time: min/max/average
 * readings, nullable availability and storage totals, all carried over DataContract serialization.
 * Identity lives in a VMStatisticKey made from the machine ID and sample time. Equality and
 * hashing use only those two values, so two samples with different readings still count as equal.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common.Models
{
	[Serializable, DataContract(Name = "VMStatistic", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public class VMStatistic : IGetIdentifier<VMStatisticKey>, IEquatable<VMStatistic>
	{
		/// <summary>
		/// The only serialized copy of the machine ID and sample time. VirtualMachineID and
		/// SampleTime are not data members themselves, so they travel inside this key.
		/// </summary>
		[DataMember(Name = "ID", Order = 1)]
		VMStatisticKey _id;

		public VMStatistic(int virtualMachineID, DateTime sampleTime)
		{
			_id = new VMStatisticKey(virtualMachineID, sampleTime);
		}

		/// <summary>
		/// Reads and writes through to the key. Changing this or SampleTime changes Equals and
		/// GetHashCode results for this instance.
		/// </summary>
		public int VirtualMachineID { get { return _id.VirtualMachineID; } set { _id.VirtualMachineID = value; } }

		public DateTime SampleTime { get { return _id.SampleTime; } set { _id.SampleTime = value; } }

		[DataMember]
		public MinMaxAvgValue CPULoad { get; set; }

		[DataMember]
		public MinMaxAvgValue CPULoadOfHost { get; set; }

		[DataMember]
		public MinMaxAvgValue CPUUsageMHz { get; set; }

		[DataMember]
		public MinMaxAvgValue MemoryUsage { get; set; }

		[DataMember]
		public MinMaxAvgValue MemoryUsageOfHost { get; set; }

		[DataMember]
		public MinMaxAvgValue NetworkUsageRate { get; set; }

		[DataMember]
		public MinMaxAvgValue NetworkTransmitRate { get; set; }

		[DataMember]
		public MinMaxAvgValue NetworkReceiveRate { get; set; }

		[DataMember]
		public MinMaxAvgValue CpuReady { get; set; }

		[DataMember]
		public MinMaxAvgValue IOPSTotal { get; set; }

		[DataMember]
		public MinMaxAvgValue IOPSRead { get; set; }

		[DataMember]
		public MinMaxAvgValue IOPSWrite { get; set; }

		[DataMember]
		public MinMaxAvgValue LatencyTotal { get; set; }

		[DataMember]
		public MinMaxAvgValue LatencyRead { get; set; }

		[DataMember]
		public MinMaxAvgValue LatencyWrite { get; set; }

		[DataMember]
		public MinMaxAvgValue ConsumedMemoryLoad { get; set; }

		[DataMember]
		public MinMaxAvgValue ConsumedPercentMemoryLoad { get; set; }

		[DataMember]
		public MinMaxAvgValue CpuLoadSumPeak { get; set; }

		/// <summary>
		/// Unlike the MinMaxAvgValue members, these three are nullable values, so null can mean no
		/// value was recorded.
		/// </summary>
		[DataMember]
		public float? Availability { get; set; }

		[DataMember]
		public long? AvgTotalStorageSize { get; set; }

		[DataMember]
		public long? AvgTotalStorageSizeUsed { get; set; }

		[DataMember]
		public MinMaxAvgValue BalloonMemload { get; set; }

		[DataMember]
		public MinMaxAvgValue CpuLatency { get; set; }

		[DataMember]
		public MinMaxAvgValue CpuDemandMHz { get; set; }

		[DataMember]
		public MinMaxAvgValue CpuMaxLimited { get; set; }

		[DataMember]
		public MinMaxAvgValue CpuSwapWait { get; set; }

		[DataMember]
		public MinMaxAvgValue CpuUsed { get; set; }

		[DataMember]
		public MinMaxAvgValue MemoryGranted { get; set; }

		[DataMember]
		public MinMaxAvgValue MemoryDemand { get; set; }

		public bool Equals(VMStatistic other)
		{
			// Requires the exact same runtime type, so a subclass instance never equals a base
			// instance with the same key.
			if (other == null || other.GetType() != GetType())
				return false;

			return VirtualMachineID == other.VirtualMachineID &&
				SampleTime == other.SampleTime;
		}

		#region IGetIdentifier<VMStatisticKey> Members

		public VMStatisticKey ID { get { return _id; } }

		#endregion

		#region object Override Members

		public override bool Equals(object obj)
		{
			var vmStats = obj as VMStatistic;

			return vmStats != null && Equals(vmStats);
		}

		public override int GetHashCode()
		{
			// Builds the hash from the same two values Equals compares, e.g. machine 42 gives
			// "42-" followed by the formatted sample time. Times that format alike only share a
			// hash and may still be unequal.
			return string.Format("{0}-{1}", VirtualMachineID, SampleTime).GetHashCode();
		}

		#endregion
	}
}
