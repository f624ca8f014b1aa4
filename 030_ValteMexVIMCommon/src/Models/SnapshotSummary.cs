/*
 * Summarises one snapshot of a virtual machine, including its power state and disk files, and
 * compares two summaries field by field.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Namespace = Constants.DataContractNamespace)]
	[Serializable]
	public class SnapshotSummary : IGetIdentifier<int>
	{
		[DataMember]
		public int ID { get; set; }
		[DataMember]
		public int VirtualMachineID { get; set; }
		[DataMember]
		public string VirtualMachineMOID { get; set; }
		[DataMember]
		public string SnapshotIdentifier { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public DateTime? DateCreated { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public VirtualMachineState PowerState { get; set; }

		private List<DiskFile> _diskFiles = new List<DiskFile>();
		[DataMember]
		public List<DiskFile> DiskFiles
		{
			get
			{
				return _diskFiles;
			}

			set
			{
				_diskFiles = value;
			}
		}

		/// <summary>
		/// Gives PowerState an Unknown state by default, so reads and comparisons see a value when
		/// none is assigned.
		/// </summary>
		public SnapshotSummary()
		{
			PowerState = new VirtualMachineState();
		}

		/// <summary>
		/// Returns false for null or for a different runtime type, including subclasses, and then
		/// hands off to the typed overload.
		/// </summary>
		public bool Equivalent(object obj)
		{
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equivalent((SnapshotSummary)obj);
		}

		/// <summary>
		/// Requires an equal ID first, then a matching VM ID, snapshot identifier, name, creation
		/// date, description and power state. A null SnapshotIdentifier or Name on this instance
		/// makes the result false even when the other side is also null. DiskFiles is not compared.
		/// </summary>
		private bool Equivalent(SnapshotSummary other)
		{
			if (other == null) return false;
			if (!ID.Equals(other.ID)) return false;
			if (VirtualMachineID.Equals(other.VirtualMachineID)
			    && SnapshotIdentifier != null && SnapshotIdentifier.Equals(other.SnapshotIdentifier)
			    && Name != null && Name.Equals(other.Name)
			    && DateCreated == other.DateCreated
			    && Description == other.Description
			    && ((PowerState == null && other.PowerState == null)
			        || (PowerState != null && PowerState.Equals(other.PowerState))))
			{
				return true;
			}
			return false;
		}
	}
}
