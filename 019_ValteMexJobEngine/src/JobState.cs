using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// State of a job execution as reported by the workers and the engine.
    /// </summary>
    [DataContract(Name = "JobState", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public enum JobState
    {
        /// <summary>
        /// The state of a job that has just been created.
        /// </summary>
        [EnumMember]
        Starting = 0,
        [EnumMember]
        Submitted = 1,
        [EnumMember]
        Running = 2,
        [EnumMember]
        Canceling = 3,
        [EnumMember]
        Complete = 4,
        [EnumMember]
        Failed = 5,
        [EnumMember]
        Canceled = 6,
        [EnumMember]
        Error = 7,
        [EnumMember]
        Unknown = 8
    }
}
