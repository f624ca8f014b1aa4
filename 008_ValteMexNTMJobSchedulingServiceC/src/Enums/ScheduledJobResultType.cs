/*
 * Lists three result kinds, Direct, Local and Remote, each serialized as a data contract enum
 * value under its own member name.
 */
using System.Runtime.Serialization;

namespace ValteMex.NTM.JobSchedulingService.Contract.Enums
{
    [DataContract(Name = "ScheduledJobResultType", Namespace = "http://www.contracts.example/NTM/DataContract/2012/03")]
	public enum ScheduledJobResultType
	{
		[EnumMember(Value = "Direct")]
		Direct,
		[EnumMember(Value = "Local")]
		Local,
        [EnumMember(Value = "Remote")]
        Remote
	}
}
