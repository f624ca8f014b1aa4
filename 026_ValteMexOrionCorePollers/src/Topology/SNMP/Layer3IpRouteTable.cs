/*
 * Describes the MIB-II ipRouteTable routing poller. The constructor gives IpRoutePollerBase five
 * column OIDs from OIDs.Topology.Router. Description reports the poller type together with
 * RouterPollerResult as the result type.
 */
namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    using System.Collections.Generic;
    using ValteMex.Orion.Core.Pollers.Topology.Results;
    using ValteMex.Orion.Pollers.Framework;

    /// <summary>
    /// SNMP poller implementation for RFC1213_MIB (Management Information Base for Network Management of TCP/IP-based Internets: MIB-II).
    /// (ipRouteTable)
    /// </summary>
    public class Layer3IpRouteTable : IpRoutePollerBase
    {
        /// <summary>
        /// A const here, while Layer3IpForwardTable uses a static readonly field. Both are read the
        /// same way by Description.
        /// </summary>
        public const string PollerType = "N.Topology_Layer3_IpRouting.SNMP.rolesRouter";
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
        /// The columns are listed in the same order as in Layer3IpForwardTable (destination,
        /// interface index, next hop, type, mask), so the base receives a matching layout from
        /// either poller.
        /// </summary>
        public Layer3IpRouteTable()
            : base(new List<string>() 
                { 
                    OIDs.Topology.Router.IpRouteDest,
                    OIDs.Topology.Router.IpRouteIfIndex,
                    OIDs.Topology.Router.IpRouteNextHop,
                    OIDs.Topology.Router.IpRouteType,
                    OIDs.Topology.Router.IpRouteMask
                })
        {
        }
    }
}
