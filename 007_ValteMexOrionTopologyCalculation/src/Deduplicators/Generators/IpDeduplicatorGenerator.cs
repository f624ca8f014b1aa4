/*
 * Builds an IpAddressDuplicateDetector, and uses the matching KnownTopologyDeduplicators constant
 * as its Description.
 */
using ValteMex.Orion.Topology.Framework.Actions.DuplicateDetectors;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Deduplicators.Generators
{
    internal class IpDeduplicatorGenerator : IDeduplicatorGenerator
    {
        public IDuplicateDetector Generate()
        {
            // Each call returns a distinct instance, so callers never share a detector.
            return new IpAddressDuplicateDetector();
        }

        public string Description => KnownTopologyDeduplicators.IpAddressDuplicateDetector;
    }
}
