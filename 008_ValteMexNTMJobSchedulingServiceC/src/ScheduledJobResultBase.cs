/*
 * Abstract job result that clients read through GetJobResults; the KnownType list lets the three
 * subclasses deserialize where the base type is declared. CreationDate has no DataMember, so it is
 * not serialized.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace ValteMex.NTM.JobSchedulingService.Contract
{
	[DataContract(Name = "ScheduledJobResultBase", Namespace = "http://www.contracts.example/NTM/DataContract/2012/03")]
    [KnownType(typeof(ScheduledJobLocalResult))]
    [KnownType(typeof(ScheduledJobDirectResult))]
    [KnownType(typeof(ScheduledJobRemoteResult))]
    public abstract class ScheduledJobResultBase
	{
		public DateTime CreationDate { get; set; }
        public abstract Stream GetJobResults();
    }
}
