/*
 * Carries one resource pool's identity, CPU and memory usage counters, allocation settings and
 * status as a serializable data contract. The allocation settings are limits, reservations, shares
 * and expandable flags. Links to cluster, VCenterId, host and parent pool are stored as plain IDs,
 * and the cluster and parent are also held as managed ID strings. No code here resolves or checks
 * any of these links.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common.Models
{
	[Serializable]
	[DataContract(Name = "ResourcePool", Namespace = "http://schemas.valtemex.example/2008/Virtualization")]
	public class ResourcePool : IManagedObject, IGetIdentifier<int>
	{
		public ResourcePool()
		{
		}

		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public string ManagedObjectID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public long? CpuMaxUsage { get; set; }

		[DataMember]
		public long? CpuOverallUsage { get; set; }

		[DataMember]
		public long? CpuReservationUsedForVM { get; set; }

		[DataMember]
		public long? CpuReservationUsed { get; set; }

		[DataMember]
		public long? MemMaxUsage { get; set; }

		[DataMember]
		public long? MemOverallUsage { get; set; }

		[DataMember]
		public long? MemReservationUsedForVM { get; set; }

		[DataMember]
		public long? MemReservationUsed { get; set; }

		[DataMember]
		public DateTime? LastModifiedTime { get; set; }

		/// <summary>
		/// The expandable flags are non-nullable and default to false. Limits, reservations and
		/// share counts are nullable, so an absent value stays null rather than 0.
		/// </summary>
		[DataMember]
		public bool CpuExpandable { get; set; }

		[DataMember]
		public long? CpuLimit { get; set; }

		[DataMember]
		public long? CpuReservation { get; set; }

		/// <summary>
		/// The share level is kept as free text, with the share count held separately.
		/// </summary>
		[DataMember]
		public string CpuShareLevel { get; set; }

		[DataMember]
		public int? CpuShareCount { get; set; }

		[DataMember]
		public bool MemExpandable { get; set; }

		[DataMember]
		public long? MemLimit { get; set; }

		[DataMember]
		public long? MemReservation { get; set; }

		[DataMember]
		public string MemShareLevel { get; set; }

		[DataMember]
		public int? MemShareCount { get; set; }

		[DataMember]
		public string ConfigStatus { get; set; }

		[DataMember]
		public string OverallStatus { get; set; }

		[DataMember]
		public VimManagedStatus ManagedStatus { get; set; }

		[DataMember]
		public int? ClusterId { get; set; }

		[DataMember]
		public string ClusterManagedId { get; set; }

		[DataMember]
		public int? VCenterId { get; set; }

		[DataMember]
		public int? HostId { get; set; }

		/// <summary>
		/// The parent pool is referenced by ID and by managed ID. The two are independent
		/// properties, so either may be set without the other.
		/// </summary>
		[DataMember]
		public int? ParentResourcePoolID { get; set; }

		[DataMember]
		public string ParentResourcePoolManagedID { get; set; }

	}
}
