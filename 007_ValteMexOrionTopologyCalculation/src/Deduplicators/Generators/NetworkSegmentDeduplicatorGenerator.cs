/*
 * Returns a new NetworkSegmentDeduplicator on each call, so every detector starts with no known
 * segments and keeps its own.
 */
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Deduplicators.Generators
{
    internal class NetworkSegmentDeduplicatorGenerator : IDeduplicatorGenerator
    {
        public IDuplicateDetector Generate()
        {
            return new NetworkSegmentDeduplicator();
        }

        public string Description => KnownTopologyDeduplicators.NetworkSegmentDeduplicator;
    }
}
