/*
 * Numeric feature IDs; NetworkSegmentDeduplicator reads node segments under NetworkSegment.
 */
namespace ValteMex.Orion.Topology.Calculation
{
    public static class NtmKnownTopologyFeatures
    {
        public const int VirtualizationDevice = 341;
        public const int NetworkSegment = 342;
    }
}
