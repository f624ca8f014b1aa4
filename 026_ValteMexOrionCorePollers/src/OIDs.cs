/*
 * Groups SNMP OID strings of standard MIB tables and scalars as constants, nested by the area that
 * reads them. One group serves IP address listing. The topology group covers the interface of each
 * IPv4 address, routes in three table forms (ipRouteTable, ipForwardTable, ipCidrRouteTable) and
 * bridge and spanning-tree data.
 */
namespace ValteMex.Orion.Core.Pollers
{
	/// <summary>
	/// Column and scalar OIDs of the standard MIBs the node and topology pollers read.
	/// </summary>
	public static class OIDs
	{
		public static class IpAddresses
		{
			// IP-MIB ipAdEntIfIndex
			public const string ipAdEntIfIndex = "1.3.6.1.2.1.4.20.1.2";
			// IPV6-MIB ipv6AddrStatus, indexed by ifIndex and the 16 address octets
			public const string ipv6AddrStatus = "1.3.6.1.2.1.55.1.8.1.5";
		}

		public static class Topology
		{
			public static class Addresses
			{
				public const string IpAdEntIfIndex = "1.3.6.1.2.1.4.20.1.2";
			}

			// RFC1213-MIB ipRouteTable
			public static class Router
			{
				/// <summary>
				/// Column OIDs of ipRouteTable; its rows are indexed by the destination address, so
				/// a walk of any column returns the routes in destination order.
				/// </summary>
				public const string IpRouteDest = "1.3.6.1.2.1.4.21.1.1";
				public const string IpRouteIfIndex = "1.3.6.1.2.1.4.21.1.2";
				public const string IpRouteNextHop = "1.3.6.1.2.1.4.21.1.7";
				public const string IpRouteType = "1.3.6.1.2.1.4.21.1.8";
				public const string IpRouteMask = "1.3.6.1.2.1.4.21.1.11";
			}

			// IP-FORWARD-MIB ipForwardTable
			public static class IpForward
			{
				public const string IpForwardDest = "1.3.6.1.2.1.4.24.2.1.1";
				/// <summary>
				/// Column 2 of the ipForwardTable entry, the destination mask.
				/// </summary>
				public const string IpRouteMask = "1.3.6.1.2.1.4.24.2.1.2";
				public const string IpForwardNextHop = "1.3.6.1.2.1.4.24.2.1.4";
				public const string IpForwardIfIndex = "1.3.6.1.2.1.4.24.2.1.5";
				public const string IpForwardType = "1.3.6.1.2.1.4.24.2.1.6";
			}

			// IP-FORWARD-MIB ipCidrRouteTable
			public static class IpCidrRoute
			{
				/// <summary>
				/// Rows of ipCidrRouteTable are indexed by destination, mask, TOS and next hop, so
				/// the instance part of each returned OID carries all four.
				/// </summary>
				public const string ipCidrRouteDest = "1.3.6.1.2.1.4.24.4.1.1";
				public const string ipCidrRouteMask = "1.3.6.1.2.1.4.24.4.1.2";
				public const string ipCidrRouteNextHop = "1.3.6.1.2.1.4.24.4.1.4";
				public const string ipCidrRouteIfIndex = "1.3.6.1.2.1.4.24.4.1.5";
				public const string ipCidrRouteType = "1.3.6.1.2.1.4.24.4.1.6";
			}

			// BRIDGE-MIB dot1dBase and dot1dStp
			public static class Stp
			{
				/// <summary>
				/// These two are scalars, unlike the column OIDs elsewhere here; an SNMP GET needs
				/// the instance suffix .0, which these strings do not carry.
				/// </summary>
				public const string Dot1DBaseBridgeAddress = "1.3.6.1.2.1.17.1.1";
				public const string Dot1DStpPriority = "1.3.6.1.2.1.17.2.2";
				/// <summary>
				/// Columns of dot1dStpPortTable, indexed by the port number held in Dot1DStpPort.
				/// </summary>
				public const string Dot1DStpPort = "1.3.6.1.2.1.17.2.15.1.1";
				public const string Dot1DStpPortState = "1.3.6.1.2.1.17.2.15.1.3";
				public const string Dot1DStpPortEnable = "1.3.6.1.2.1.17.2.15.1.4";
				public const string Dot1DStpPortDesignedRoot = "1.3.6.1.2.1.17.2.15.1.6";
				public const string Dot1DStpPortDesignedBridge = "1.3.6.1.2.1.17.2.15.1.8";
				public const string Dot1DStpPortDesignedPort = "1.3.6.1.2.1.17.2.15.1.9";
			}
		}
	}
}
