/*
 * Data-contract enum for the infrastructure kind, with Unknown implicitly equal to 2.
 */
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Name = "InfrastructureType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public enum InfrastructureType
	{
		[EnumMember(Value = "VirtualCenter")] VirtualCenter = 0,
		[EnumMember(Value = "ESX")] ESX,

		[EnumMember(Value = "Unknown")] Unknown,

		/// <summary>
		/// These aliases share the values 0 and 1 and carry no EnumMember attribute.
		/// </summary>
		VCenterServer = VirtualCenter,
		ESXServer = ESX
	}
}
