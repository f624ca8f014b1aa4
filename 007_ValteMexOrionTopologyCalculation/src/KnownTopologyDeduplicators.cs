/*
 * String names for duplicate detectors and for one network segment deduplicator.
 */
namespace ValteMex.Orion.Topology.Calculation
{
    public static class KnownTopologyDeduplicators
    {
        public static readonly string SysnameDuplicateDetector = "SysnameDuplicateDetector";
        public static readonly string StpBridgeIdDuplicateDetector = "StpBridgeIdDuplicateDetector";
        public static readonly string IpAddressDuplicateDetector = "IpAddressDuplicateDetector";
        /// <summary>
        /// The NodeId variants of the IP address and sysname detectors are separate keys from the
        /// plain IpAddress and Sysname ones.
        /// </summary>
        public static readonly string IpAddressNodeIdDuplicateDetector = "IpAddressNodeIdDuplicateDetector";
        public static readonly string NetworkSegmentDeduplicator = "NetworkSegmentDeduplicator";
        public static readonly string SysnameNodeIdDuplicateDetector = "SysnameNodeIdDuplicateDetector";
    }
}
