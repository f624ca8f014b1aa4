/*
 * Polling record pairing an ID, node ID and bridge ID with the SpanningTreePortItem results in
 * PortItems, which may be any IEnumerable.
 */
using System.Collections.Generic;

using ValteMex.Orion.Core.Pollers.Topology.Results;

namespace ValteMex.Orion.Topology.Data.Models.Topology
{
    public class StpEntry : PollingEntry
    {
        public int ID { get; set; }
        public int NodeID { get; set; }
        public string BridgeID { get; set; }
        public IEnumerable<SpanningTreePortItem> PortItems { get; set; }
    }

}
