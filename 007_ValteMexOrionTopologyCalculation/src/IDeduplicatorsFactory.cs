/*
 * Contract for creating a deduplicator generator, or finding its type, from a description string.
 */
using System;
using ValteMex.Orion.Topology.Calculation.Deduplicators.Generators;

namespace ValteMex.Orion.Topology.Calculation
{
    public interface IDeduplicatorsFactory
    {
        IDeduplicatorGenerator Create(string description);

        Type GetTypeByDescription(string description);
    }
}
