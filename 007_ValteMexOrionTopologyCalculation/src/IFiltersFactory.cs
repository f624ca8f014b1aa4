/*
 * Contract for creating a filter generator, or finding its type, from a description.
 */
using System;
using ValteMex.Orion.Topology.Calculation.Filters.Generators;

namespace ValteMex.Orion.Topology.Calculation
{
    public interface IFiltersFactory
    {
        IFilterGenerator Create(string description);

        Type GetTypeByDescription(string description);
    }
}
