/*
 * Represents a snapshot node with a name, path, creation time, parent string and two flags.
 * Children is an array of the same type, so nodes nest into a tree of any depth.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Namespace = Constants.DataContractNamespace)]
	[Serializable]
	public class SnapshotEntity
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public SnapshotEntity[] Children { get; set; }

		[DataMember]
		public string Path { get; set; }

		[DataMember]
		public bool IsCurrentState { get; set; }

		[DataMember]
		public DateTime CreationTime { get; set; }

		[DataMember]
		public bool IsLatest { get; set; }

		[DataMember]
		public string ParentSnapshot { get; set; }
	}
}
