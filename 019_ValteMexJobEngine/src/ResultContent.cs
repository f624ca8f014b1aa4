using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Tells what a job result carries besides its state.
    /// </summary>
    [DataContract(Name = "ResultContent", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public enum ResultContent
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Progress = 1
    }
}
