using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	/// <summary>
	/// Type of virtual machine disk files.
	/// </summary>
	[DataContract(Name = "DiskFileType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	[Serializable]
	public enum DiskFileType
	{
		/// <summary>
		/// Unknown disk file type
		/// </summary>
		[EnumMember(Value = "Unknown")] Unknown = 0,

		/// <summary>
		/// Disk file
		/// </summary>
		[EnumMember(Value = "DiskFile")] DiskFile = 1,

		/// <summary>
		/// Snapshot file
		/// </summary>
		[EnumMember(Value = "SnapshotFile")] SnapshotFile = 2,

		/// <summary>
		/// Swap file
		/// </summary>
		[EnumMember(Value = "SwapFile")] SwapFile = 3,

		/// <summary>
		/// Log file
		/// </summary>
		[EnumMember(Value = "LogFile")] LogFile = 4
	}
}
