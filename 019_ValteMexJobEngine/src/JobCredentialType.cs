/*
 * Serializable enum telling which kind of credential a job runs with; zero is None, so an unset
 * field reads as None.
 */
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [DataContract(Name = "JobCredentialType", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public enum JobCredentialType
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Windows = 1,
        [EnumMember]
        ValteMexCredential = 2
    }
}
