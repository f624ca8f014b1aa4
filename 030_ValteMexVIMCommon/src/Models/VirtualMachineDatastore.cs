/*
 * Links a datastore identifier to consumed space, which is nullable so that an unknown amount
 * stays distinct from zero.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
	[DataContract(Namespace=DomainModelNamespace.Namespace)]
	public class VirtualMachineDatastore
	{
		[DataMember]
		public string DatastoreIdentifier { get; set; }

		[DataMember]
		public long? ConsumedSpace { get; set; }
	}
}
