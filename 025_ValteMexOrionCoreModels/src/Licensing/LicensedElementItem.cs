/*
 * Identifies one licensed element by an optional engine id, an entity type, a URI and an object
 * id, and can be serialized by data contract or by [Serializable].
 */
using System.Runtime.Serialization;
using ValteMex.Common.Utility;
using System;

namespace ValteMex.Orion.Core.Models.Licensing
{
    [Serializable]
	[DataContract(Name = "LicensedElementItem", Namespace = DataContractNamespaces.OrionCore)]
	public class LicensedElementItem
	{
		[DataMember]
		public int? EngineId { get; set; }
		[DataMember]
		public string EntityType { get; set; }
		[DataMember]
		public string Uri { get; set; }
		[DataMember]
		public string ObjectId { get; set; }
	}
}
