/*
 * Polling record for one LLDP neighbour: the local node and port number, plus the remote port ID,
 * port description, system name, IP address and interface index.
 */
namespace ValteMex.Orion.Topology.Data.Models.Topology
{
    public class LldpEntry : PollingEntry
    {
        /// <summary>
        /// The argument order differs from the property order. remoteIfIndex is the third argument,
        /// after localPortNumber, so positional callers must follow this signature rather than the
        /// property list.
        /// </summary>
        public LldpEntry(int nodeId, int localPortNumber, int remoteIfIndex, string remotePortId, string remotePortDescription, string remoteSystemName, string remoteIpAddress)
        {
            NodeId = nodeId;
            LocalPortNumber = localPortNumber;
            RemotePortId = remotePortId;
            RemotePortDescription = remotePortDescription;
            RemoteSystemName = remoteSystemName;
            RemoteIfIndex = remoteIfIndex;
            RemoteIpAddress = remoteIpAddress;
            RemoteIfIndex = remoteIfIndex;
        }

        public int NodeId { get; set; }
        public int LocalPortNumber { get; set; }
        public string RemotePortId { get; set; }
        public string RemotePortDescription { get; set; }
        public string RemoteSystemName { get; set; }
        public string RemoteIpAddress { get; set; }
        public int RemoteIfIndex { get; set; }
    }

}
