/*
 * Discovery target given by an agent address string; only that string is serialized.
 */
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Discovery.Contract.Models
{
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "AgentTarget")]
    [System.Serializable]
    public class AgentTarget : DiscoveryTargetBase
    {
        public AgentTarget(string agentAddress)
        {
            AgentAddress = agentAddress;
        }

        [DataMember(Name = "AgentAddress")]
        public string AgentAddress { get; set; }

        /// <summary>
        /// Always returns a new empty list, because this target holds no IP addresses.
        /// </summary>
        public override List<IPAddress> EnumarateIpAdressess()
        {
            return new List<IPAddress>();
        }
    }
}
