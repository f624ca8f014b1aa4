/*
 * Holds a cluster's configuration, capacity, status, load statistics and capacity-forecast dates
 * as a serializable contract. Most numeric, boolean and date members are nullable, so a missing
 * value stays distinct from zero or false. The load figures are MinMaxAvgValue objects and the
 * data store links are a list of identifier strings. Both start as fresh instances, so a newly
 * constructed Cluster can be filled in without null checks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Namespace = Constants.DataContractNamespace)]
	[Serializable]
	public class Cluster : IManagedObject, IGetIdentifier<int>
	{
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public string ManagedObjectID { get; set; }

		/// <summary>
		/// Nullable, so a cluster with no known data center keeps null here. DataCenterManagedID is
		/// a separate string member and is not derived from this one.
		/// </summary>
		[DataMember]
		public int? DataCenterID { get; set; }

		[DataMember]
		public string DataCenterManagedID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public long? TotalMemory { get; set; }

		[DataMember]
		public long? TotalCPU { get; set; }

        [DataMember]
        public int? CpuCoreCount { get; set; }

        [DataMember]
        public int? CpuThreadCount { get; set; }

        [DataMember]
		public long? EffectiveCpu { get; set; }

		[DataMember]
		public long? EffectiveMemory { get; set; }

		[DataMember]
		public string DrsBehaviour { get; set; }

		[DataMember]
		public bool? DrsStatus { get; set; }

		[DataMember]
		public int? DrsVmotionRate { get; set; }

		[DataMember]
		public bool? HaAdmissionControlStatus { get; set; }

		[DataMember]
		public bool? HaStatus { get; set; }

		[DataMember]
		public int? HaFailoverLevel { get; set; }		

		[DataMember]
		public string ConfigStatus { get; set; }

		[DataMember]
		public string OverallStatus { get; set; }

		[DataMember]
		public VimManagedStatus ManagedStatus { get; set; }

		[DataMember]
		public double? VmCapacityCount { get; set; }

		[DataMember]
		public string VmCapacityConstraint { get; set; }

		[DataMember]
		public DateTime? DiskUtilizationDepletionDate { get; set; }

        [DataMember]
        public long? DatastoreUsedSpace { get; set; }
        
        [DataMember]
		public DateTime? CpuUtilizationDepletionDate { get; set; }
        
        [DataMember]
		public DateTime? MemoryUtilizationDepletionDate { get; set; }

		/// <summary>
		/// The initializer gives each instance built with new its own empty value. The setter
		/// accepts any value, including null, so the getter can return null after an assignment.
		/// </summary>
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
		public string TriggeredAlarmDescription { get; set; }

		/// <summary>
		/// Starts as an empty list rather than null. The setter replaces the list instance instead
		/// of copying items into the existing one.
		/// </summary>
		private List<string> datastoreIdentifiers = new List<string>();
		[DataMember]
		public List<string> DataStoreIdentifiers
		{
			get { return this.datastoreIdentifiers; }
			set { this.datastoreIdentifiers = value; }
		}

		[DataMember]
		public VirtualizationPlatform Platform { get; set; }

		[DataMember]
		public DateTime? DateCreated { get; set; }
	}
}
