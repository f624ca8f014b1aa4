/*
 * Common base of discovery targets. The known-type list lets data-contract serialization carry the
 * four concrete targets through a member typed as this base.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Discovery.Contract.Models
{
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "DiscoveryTargetBase")]
    [KnownType(typeof(SingleIpTarget))]
    [KnownType(typeof(IpRangeTarget))]
    [KnownType(typeof(SubnetTarget))]
    [KnownType(typeof(AgentTarget))]
    [Serializable]
    public abstract class DiscoveryTargetBase
    {
        public abstract List<IPAddress> EnumarateIpAdressess();
    }
}
