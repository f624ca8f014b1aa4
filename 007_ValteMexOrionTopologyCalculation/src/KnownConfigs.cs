/*
 * Two string keys for configuration entries, kept as static readonly fields.
 */
using System;


namespace ValteMex.Orion.Topology.Calculation
{
    public static class KnownConfigs
    {
        public static readonly String TopologyConnectionBuilder = "TopologyConnectionBuilder";
        public static readonly String LinksFilterListener = "LinksFilterListener";
    }
}
