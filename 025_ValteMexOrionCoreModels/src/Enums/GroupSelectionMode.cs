/*
 * Whether a discovered group allows one selection or many, data-contract serialized.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Enums
{
	[DataContract]
	public enum GroupSelectionMode
	{
		[EnumMember]
		Single,
		[EnumMember]
		Many
	}
}
