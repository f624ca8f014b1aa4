/*
 * Describes one storage path by initiator, target, LUN identifier string and numeric LUN ID.
 * Active is nullable, so an unknown state stays distinct from false.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Namespace = Constants.DataContractNamespace)]
	[Serializable]
	public class StoragePath
	{
		[DataMember]
		public string Initiator { get; set; }

		[DataMember]
		public string Target { get; set; }

		[DataMember]
		public string LunIdentifier { get; set; }

		[DataMember]
		public bool? Active { get; set; }

		[DataMember]
        public int LunID { get; set; }
	}
}
