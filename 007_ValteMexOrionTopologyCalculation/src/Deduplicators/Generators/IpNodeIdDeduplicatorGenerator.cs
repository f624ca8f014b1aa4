/*
 * Builds an IpAddressNodeIdDuplicateDetector, and uses the matching KnownTopologyDeduplicators
 * constant as its Description.
 */
using ValteMex.Orion.Topology.Framework.Actions.DuplicateDetectors;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Deduplicators.Generators
{
    internal class IpNodeIdDeduplicatorGenerator : IDeduplicatorGenerator
    {
        public IDuplicateDetector Generate()
        {
            // Each call returns a distinct instance, so callers never share a detector.
            return new IpAddressNodeIdDuplicateDetector();
        }

        public string Description => KnownTopologyDeduplicators.IpAddressNodeIdDuplicateDetector;
    }
}
