/*
 * Discovery progress states, serializable as binary and by data contract, with each member's wire
 * value equal to its name.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Discovery
{
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "SNMPv3AuthType")]
	public enum OrionDiscoveryStatus
	{
		/// <summary>
		/// Unknown is 0, so a default status reads as Unknown.
		/// </summary>
		[EnumMember(Value = "Unknown")]
		Unknown,
		[EnumMember(Value = "NotStarted")]
		NotStarted,
		[EnumMember(Value = "Discovering")]
		Discovering,
		[EnumMember(Value = "Inventoring")]
		Inventoring,
		[EnumMember(Value = "Postprocessing")]
		Postprocessing,
		[EnumMember(Value = "Canceled")]
		Canceled,
		[EnumMember(Value = "Finished")]
		Finished,
		[EnumMember(Value = "Error")]
		Error,
	}
}
