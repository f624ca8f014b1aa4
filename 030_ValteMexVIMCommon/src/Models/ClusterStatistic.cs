/*
 * Defines one time-stamped statistics sample for a cluster, together with the composite key that
 * identifies it. The key pairs a cluster ID with a sample time. The sample exposes both through
 * read-only pass-through properties and carries CPU and memory min/max/avg values plus
 * availability.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Namespace = Constants.DataContractNamespace)]
	[Serializable]
	public class ClusterStatisticKey
	{
		[DataMember]
		public int ClusterId { get; set; }

		[DataMember]
		public DateTime SampleTime { get; set; }

		public ClusterStatisticKey(int clusterId, DateTime sampleTime)
		{
			this.ClusterId = clusterId;
			this.SampleTime = sampleTime;
		}
	}

	[DataContract(Namespace = Constants.DataContractNamespace)]
	[Serializable]
	public class ClusterStatistic
	{
		[DataMember]
		public ClusterStatisticKey Id { get; set; }

		/// <summary>
		/// Not a data member. It is read through Id each time, so it needs Id to be non-null and
		/// reflects any replacement of Id.
		/// </summary>
		public int ClusterId { get { return this.Id.ClusterId; } }

		public DateTime SampleTime { get { return this.Id.SampleTime; } }

		private MinMaxAvgValue cpuLoad = new MinMaxAvgValue();
		[DataMember]
		public MinMaxAvgValue CpuLoad
		{
			get { return this.cpuLoad; }
			set { this.cpuLoad = value; }
		}

		private MinMaxAvgValue cpuUsageMHz = new MinMaxAvgValue();
		[DataMember]
		public MinMaxAvgValue CpuUsageMHz
		{
			get { return this.cpuUsageMHz; }
			set { this.cpuUsageMHz = value; }
		}

		private MinMaxAvgValue memUsage = new MinMaxAvgValue();
		[DataMember]
		public MinMaxAvgValue MemUsage
		{
			get { return this.memUsage; }
			set { this.memUsage = value; }
		}

		private MinMaxAvgValue memUsageMB = new MinMaxAvgValue();
		[DataMember]
		public MinMaxAvgValue MemUsageMB
		{
			get { return this.memUsageMB; }
			set { this.memUsageMB = value; }
		}

		[DataMember]
		public float Availability { get; set; }

		/// <summary>
		/// This is the only constructor, so every sample built in code starts with its key already
		/// set.
		/// </summary>
		public ClusterStatistic(int clusterId, DateTime sampleTime)
		{
			this.Id = new ClusterStatisticKey(clusterId, sampleTime);
		}
	}
}
