/*
 * Refers to a result file by name; GetJobResults opens it read-only and throws if it is missing.
 * The caller owns the returned stream and must close it.
 */
using System.IO;
using System.Runtime.Serialization;

namespace ValteMex.NTM.JobSchedulingService.Contract
{
	[DataContract(Name = "ScheduledJobLocalResult", Namespace = "http://www.contracts.example/NTM/DataContract/2012/03")]
	public class ScheduledJobLocalResult : ScheduledJobResultBase
	{
		[DataMember(Name = "FileName")]
		public string FileName { get; set; }

		[DataMember(Name = "Password")]
		public string Password { get; set; }

		public override Stream GetJobResults()
		{
			return File.Open(FileName, FileMode.Open, FileAccess.Read);
		}
	}
}
