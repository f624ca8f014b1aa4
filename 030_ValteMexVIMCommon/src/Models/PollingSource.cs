/*
 * Data-contract enum naming the polling source. Its values are implicit, running from VIM at 0 to
 * Discovery at 3, so member order matters.
 */
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Name = "PollingSource", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public enum PollingSource
	{
		[EnumMember(Value = "VIM")] VIM,
		[EnumMember(Value = "VMan")] VMan,
		[EnumMember(Value = "NotDetermined")] NotDetermined,
		[EnumMember(Value = "Discovery")] Discovery
	}
}
