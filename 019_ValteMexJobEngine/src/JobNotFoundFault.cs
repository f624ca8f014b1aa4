/*
 * Data contract carrying one job id, set once in the constructor and serialized through its
 * private setter.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [DataContract(Name = "JobNotFoundFault", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class JobNotFoundFault
    {
        public JobNotFoundFault(Guid jobId)
        {
            JobId = jobId;
        }

        [DataMember]
        public Guid JobId { get; private set; }
    }
}
