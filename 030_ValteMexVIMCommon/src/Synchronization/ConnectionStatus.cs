/*
 * Data-contract result of a connection attempt, with explicit values 0 to 3. It is serialized by
 * its EnumMember text, not by number.
 */
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Synchronization
{
	[DataContract(Name = "ConnectionStatus", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public enum ConnectionStatus
	{
		[EnumMember(Value = "Unknown")] Unknown = 0,
		[EnumMember(Value = "Success")] Success = 1,
		[EnumMember(Value = "Failed")] Failed = 2,
		[EnumMember(Value = "NotLogged")] NotLogged = 3
	}
}
