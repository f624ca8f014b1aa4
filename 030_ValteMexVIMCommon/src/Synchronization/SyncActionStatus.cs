/*
 * Synchronization action status with explicit values 0 to 3, from Initial through Information,
 * serialized by EnumMember name.
 */
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Synchronization
{
	[DataContract(Name = "SyncActionStatus", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public enum SyncActionStatus
	{
		[EnumMember(Value = "Initial")] Initial = 0,
		[EnumMember(Value = "Finished")] Finished = 1,
		[EnumMember(Value = "Error")] Error = 2,
		[EnumMember(Value = "Information")] Information = 3
	}
}
