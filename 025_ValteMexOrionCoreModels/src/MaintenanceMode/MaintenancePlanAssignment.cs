/*
 * Links an entity, identified by id, type and URI, to a maintenance plan through
 * MaintenancePlanID, and has its own Enabled flag.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.MaintenanceMode
{
	[DataContract]
	public class MaintenancePlanAssignment
	{
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public int EntityID { get; set; }

		[DataMember]
		public string EntityType { get; set; }

		[DataMember]
		public string EntityUri { get; set; }

		[DataMember]
		public int MaintenancePlanID { get; set; }

		[DataMember]
		public bool Enabled { get; set; }

		public MaintenancePlanAssignment()
		{}
	}
}
