/*
 * WMI connection rationing modes, data-contract serialized by member name; None is the default
 * zero value.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Enums
{
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "WmiConnectionRationMode")]
	public enum WmiConnectionRationMode
	{
		[EnumMember]
		None,
		[EnumMember]
		PerProcess,
		[EnumMember]
		PerSystem,
		[EnumMember]
		Disabled,
		[EnumMember]
		Enabled
	}
}
