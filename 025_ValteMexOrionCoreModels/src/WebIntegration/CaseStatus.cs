/*
 * States of a case, serialized by member name; Unknown is set to 5, the value its position would
 * give anyway.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.WebIntegration
{
	[DataContract(Name = "CaseStatus")]
	public enum CaseStatus
	{
		[EnumMember]
		NotStarted,

		[EnumMember]
		InProgress,

		[EnumMember]
		ReOpened,

		[EnumMember]
		BugSubmitted,

		[EnumMember]
		Closed,

		[EnumMember]
		Unknown = 5
	}
}
