/*
 * Builds a SysnameNodeIdDuplicateDetector, and uses the matching KnownTopologyDeduplicators
 * constant as its Description.
 */
using ValteMex.Orion.Topology.Framework.Actions.DuplicateDetectors;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Deduplicators.Generators
{
    public class SysnameNodeIdDeduplicatorGenerator : IDeduplicatorGenerator
    {
        public IDuplicateDetector Generate()
        {
            // Each call returns a distinct instance, so callers never share a detector.
            return new SysnameNodeIdDuplicateDetector();
        }

        public string Description => KnownTopologyDeduplicators.SysnameNodeIdDuplicateDetector;
    }
}
