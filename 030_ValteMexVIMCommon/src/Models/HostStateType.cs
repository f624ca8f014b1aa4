/*
 * Serializable host power state. The members after Unknown take 1, 2 and 3 implicitly, so
 * reordering them changes their numbers.
 */
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Name = "HostStateType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public enum HostStateType
	{
		[EnumMember(Value = "Unknown")] Unknown = 0,
		[EnumMember(Value = "PoweredOff")] PoweredOff,
		[EnumMember(Value = "PoweredOn")] PoweredOn,
		[EnumMember(Value = "StandBy")] StandBy
	}
}
