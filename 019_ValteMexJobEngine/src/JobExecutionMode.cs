/*
 * Serializable enum with one member, Range, at zero, so the default value is Range.
 */
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [DataContract(Name = "JobExecutionMode", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public enum JobExecutionMode
    {
        [EnumMember]
        Range = 0
    }
}
