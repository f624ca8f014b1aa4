/*
 * Builds a SysnameDuplicateDetector, and uses the matching KnownTopologyDeduplicators constant as
 * its Description.
 */
using ValteMex.Orion.Topology.Framework.Actions.DuplicateDetectors;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Deduplicators.Generators
{
    internal class SysnameDeduplicatorGenerator : IDeduplicatorGenerator
    {
        public IDuplicateDetector Generate()
        {
            // Each call returns a distinct instance, so callers never share a detector.
            return new SysnameDuplicateDetector();
        }

        public string Description => KnownTopologyDeduplicators.SysnameDuplicateDetector;
    }
}
