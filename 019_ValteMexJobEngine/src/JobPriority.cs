/*
 * Serializable two-level priority; Normal is zero, so a job whose priority was never set is
 * Normal.
 */
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [DataContract(Name = "JobPriority", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public enum JobPriority
    {
        [EnumMember]
        Normal = 0,
        [EnumMember]
        High = 1
    }
}
