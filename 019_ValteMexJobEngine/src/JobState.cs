using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// State of a job execution as reported by the workers and the engine.
    /// </summary>
    [DataContract(Name = "JobState", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public enum JobState
    {
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Starting = 1,
        [EnumMember]
        Submitted = 2,
        [EnumMember]
        Running = 3,
        [EnumMember]
        Canceling = 4,
        [EnumMember]
        Complete = 5,
        [EnumMember]
        Failed = 6,
        [EnumMember]
        Canceled = 7,
        [EnumMember]
        Error = 8
    }
}
