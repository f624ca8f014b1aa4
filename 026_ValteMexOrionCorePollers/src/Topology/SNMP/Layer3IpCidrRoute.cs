/*
 * Sets up the shared route poller in IpRoutePollerBase for the IP-FORWARD ipCidrRouteTable by
 * passing its column OIDs. Polling, subnet extraction and inventory all come from the base class.
 */
using System.Collections.Generic;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Core.Pollers.Topology.Results;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    /// <summary>
    /// Poller for the IpRoute table
    /// </summary>
    // http://www.mibdepot.com/cgi-bin/getmib3.cgi?win=mp&i=IP-FORWARD-MIB&n=ipCidrRouteTable&r=cisco&f=ipForward.my&v=v2&t=tree
    public class Layer3IpCidrRoute : IpRoutePollerBase
    {
        public const string PollerType = "N.Topology_Layer3_IpRouting.SNMP.ipCidrRouter";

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
        /// The list follows the same order as the base class's conversion actions (Dest, IfIndex,
        /// NextHop, Type, Mask). Its first entry is the column that the base probes in DoInventory.
        /// </summary>
        public Layer3IpCidrRoute() :
            base(new List<string>{
                                     OIDs.Topology.IpCidrRoute.ipCidrRouteDest,
                                     OIDs.Topology.IpCidrRoute.ipCidrRouteIfIndex,
                                     OIDs.Topology.IpCidrRoute.ipCidrRouteNextHop,
                                     OIDs.Topology.IpCidrRoute.ipCidrRouteType,
                                     OIDs.Topology.IpCidrRoute.ipCidrRouteMask
                                 })
        {
        }
    }
}
