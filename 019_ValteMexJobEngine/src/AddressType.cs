using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [DataContract(Name = "AddressType", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public enum AddressType
    {
        /// <summary>
        /// The address names the engine's own host.
        /// </summary>
        [EnumMember]
        InternalHostId = 0
    }
}
