/*
 * Holds a job's result bytes inline in the message; GetJobResults wraps them in a MemoryStream and
 * throws if Output is null.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace ValteMex.NTM.JobSchedulingService.Contract
{
    [DataContract(Name = "ScheduledJobDirectResult", Namespace = "http://www.contracts.example/NTM/DataContract/2012/03")]
    public class ScheduledJobDirectResult : ScheduledJobResultBase
    {
        [DataMember(Name = "Output")]
        public Byte[] Output { get; set; }

        public override Stream GetJobResults()
        {
            return new MemoryStream(Output);
        }
    }
}
