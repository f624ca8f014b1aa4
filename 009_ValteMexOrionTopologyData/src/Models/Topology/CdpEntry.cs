/*
 * Polling record for one CDP neighbour row: the local node and interface index, plus the remote
 * address type, IP address, device ID, port and cache version.
 */
namespace ValteMex.Orion.Topology.Data.Models.Topology
{
    public class CdpEntry : PollingEntry
    {
        /// <summary>
        /// Copies each argument into the property of the same name; all properties stay settable
        /// afterwards.
        /// </summary>
        public CdpEntry(int nodeId, int ifIndex, int cacheAddressType, string ipAddress, string deviceId, string devicePort, string cacheVersion)
        {
            NodeId = nodeId;
            IfIndex = ifIndex;
            CacheAddressType = cacheAddressType;
            IpAddress = ipAddress;
            DeviceId = deviceId;
            DevicePort = devicePort;
            CacheVersion = cacheVersion;
        }

        public int NodeId { get; set; }
        public int IfIndex { get; set; }
        public int CacheAddressType { get; set; }
        public string IpAddress { get; set; }
        public string DeviceId { get; set; }
        public string DevicePort { get; set; }
        public string CacheVersion { get; set; }
    }
}
