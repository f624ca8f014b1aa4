/*
 * Describes a maintenance plan: owner account, name, reason, polling, favorite and enabled flags,
 * and the unmanage and remanage times.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.MaintenanceMode
{
	/// <summary>
	/// With no Name or Namespace given, the contract name defaults to the class name and the
	/// namespace is derived from the CLR namespace.
	/// </summary>
	[DataContract]
	public class MaintenancePlan
	{
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public string AccountID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Reason { get; set; }

		[DataMember]
		public bool KeepPolling { get; set; }

		[DataMember]
		public bool Favorite { get; set; }

		[DataMember]
		public bool Enabled { get; set; }

		[DataMember]
		public DateTime UnmanageDate { get; set; }

		[DataMember]
		public DateTime RemanageDate { get; set; }

		public MaintenancePlan()
		{}
	}
}
