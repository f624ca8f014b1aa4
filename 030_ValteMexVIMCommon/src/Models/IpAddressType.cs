using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	/// <summary>
	/// This enumeration lists various types of IP addresses that we can receive from Amazon.
	/// </summary>
	[DataContract(Name = "IpAddressType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public enum IpAddressType
	{
		/// <summary>
		/// Undefined = 0 is the default when no type was received.
		/// </summary>
		[EnumMember(Value = "Undefined")] Undefined = 0,
		[EnumMember(Value = "Public")] Public,
		[EnumMember(Value = "Private")] Private,
		[EnumMember(Value = "SecondaryPrivate")] SecondaryPrivate,
		/// <summary>
		/// Elastic comes last at value 4; adding a new type before it would renumber it.
		/// </summary>
		[EnumMember(Value = "Elastic")] Elastic
	}
}
