/*
 * A data contract enum with the members None, Plain and Encrypted, serialized by name in the job
 * engine namespace.
 */
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [DataContract(Name = "SecurityType", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public enum SecurityType
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Plain = 1,
        [EnumMember]
        Encrypted = 2
    }
}
