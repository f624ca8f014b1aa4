/*
 * Carries the snapshot summaries and disk files for one top-level entity, which is named by a type
 * string and a numeric ID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
	[DataContract(Namespace=DomainModelNamespace.Namespace)]
	public class ConfigDataModel
	{
		[DataMember]
		public string TopLevelEntityType { get; set; }

		[DataMember]
		public int TopLevelEntityId { get; set; }

		[DataMember]
		public List<SnapshotSummary> Snapshots
		{
			get { return _snapshots; }
			set { _snapshots = value; }
		}

		[DataMember]
		public List<DiskFile> DiskFiles
		{
			get { return _diskFiles; }
			set { _diskFiles = value; }
		}

		#region private members

		/// <summary>
		/// These initializers run only on normal construction; data contract deserialization skips
		/// them, so a list missing from the data comes back null.
		/// </summary>
		private List<DiskFile> _diskFiles = new List<DiskFile>();
		private List<SnapshotSummary> _snapshots = new List<SnapshotSummary>();

		#endregion
	}
}
