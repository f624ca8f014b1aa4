/*
 * Contract for a producer of IDuplicateDetector instances that is identified by a Description
 * string.
 */
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Deduplicators.Generators
{
    public interface IDeduplicatorGenerator
    {
        IDuplicateDetector Generate();
        string Description { get; }
    }
}
