/*
 * Defines the job states that GetJobStatus returns, each serialized under a name equal to its
 * member name.
 */
using System.Runtime.Serialization;

namespace ValteMex.NTM.JobSchedulingService.Contract.Enums
{
	[DataContract(Name = "JobStatus", Namespace = "http://www.contracts.example/NTM/DataContract/2012/03")]
	public enum JobStatus
	{
		[EnumMember(Value = "InProcess")]
		InProcess,

		[EnumMember(Value = "Failed")]
		Failed,

		[EnumMember(Value = "Completed")]
		Completed,

		[EnumMember(Value = "Scheduled")]
		Scheduled,

		[EnumMember(Value = "Unknown")]
		Unknown
	}
}
