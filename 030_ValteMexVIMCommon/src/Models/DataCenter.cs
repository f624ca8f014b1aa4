/*
 * Holds a data center's identity, its VCenterID, name, status strings and managed status as a
 * serializable contract. Unlike Cluster's DataCenterID, VCenterID is a non-nullable int, so an
 * unset value serializes as 0.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Namespace = Constants.DataContractNamespace)]
	[Serializable]
	public class DataCenter : IManagedObject, IGetIdentifier<int>
	{
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public string ManagedObjectID { get; set; }

		[DataMember]
		public int VCenterID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string ConfigStatus { get; set; }

		[DataMember]
		public string OverallStatus { get; set; }

		[DataMember]
		public VimManagedStatus ManagedStatus { get; set; }

		[DataMember]
		public string TriggeredAlarmDescription { get; set; }
	}
}
