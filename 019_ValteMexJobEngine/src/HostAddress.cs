/*
 * Serializable pair of an address string and its AddressType. Both values are set only by the
 * constructor and have private setters.
 */
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// The node a job works against.
    /// </summary>
    [DataContract(Name = "HostAddress", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class HostAddress
    {
        /// <summary>
        /// Neither value is checked, so a null or empty address is kept as given.
        /// </summary>
        public HostAddress(string address, AddressType type)
        {
            Address = address;
            Type = type;
        }

        [DataMember]
        public string Address { get; private set; }

        [DataMember]
        public AddressType Type { get; private set; }
    }
}
