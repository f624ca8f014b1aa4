using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Native jobs run in the engine's own workers; custom jobs run in the worker command line
    /// the job names.
    /// </summary>
    [DataContract(Name = "WorkerType", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public enum WorkerType
    {
        [EnumMember]
        Native = 0,
        [EnumMember]
        Custom = 1,
        [EnumMember]
        Http = 2
    }
}
