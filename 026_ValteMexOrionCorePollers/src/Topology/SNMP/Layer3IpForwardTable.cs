/*
 * Describes the ipForwardTable routing poller. Its constructor gives IpRoutePollerBase five column
 * OIDs, and Description reports the poller type string and the name of the result type.
 */
namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    using System.Collections.Generic;

    using ValteMex.Orion.Core.Pollers.Topology.Results;
    using ValteMex.Orion.Pollers.Framework;

    /// <summary>
    /// SNMP poller implementation for IP-FORWARD-MIB (RFC2096), (ipForwardTable).
    /// The table that itemizes routing information for all routes which can be considered valid.
    /// </summary>
    public class Layer3IpForwardTable : IpRoutePollerBase
    {
        /// <summary>
        /// Description reads this value on every call, so the type string reported for this poller
        /// is set here.
        /// </summary>
        public static readonly string PollerType = "N.Topology_Layer3_IpRouting.SNMP.ipForwardRouter";
        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription
                {
                    PollerType = PollerType,
                    ResultType = typeof(RouterPollerResult).Name
                };
            }
        }

        /// <summary>
        /// The five OIDs reach the base constructor in exactly this order: destination, interface
        /// index, next hop, type, mask.
        /// </summary>
        public Layer3IpForwardTable()
            : base(new List<string>() 
                { 
                    OIDs.Topology.IpForward.IpForwardDest,
                    OIDs.Topology.IpForward.IpForwardIfIndex,
                    OIDs.Topology.IpForward.IpForwardNextHop,
                    OIDs.Topology.IpForward.IpForwardType,
                    OIDs.Topology.IpForward.IpRouteMask
                })
        {
        }
    }
}
