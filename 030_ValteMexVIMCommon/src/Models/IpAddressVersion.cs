using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	/// <summary>
	/// This enumeration lists versions of IP protocol - 4 or 6.
	/// </summary>
	[DataContract(Name = "IpAddressVersion", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public enum IpAddressVersion
	{
		/// <summary>
		/// Undefined = 0 is the default; IPv4 = 1 and IPv6 = 2.
		/// </summary>
		[EnumMember(Value = "Undefined")] Undefined = 0,
		[EnumMember(Value = "IPv4")] IPv4,
		[EnumMember(Value = "IPv6")] IPv6
	}
}
