/*
 * Contract for creating a feature provider generator, or finding its type, from a description.
 */
using System;
using ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators;

namespace ValteMex.Orion.Topology.Calculation
{
    public interface IFeatureProviderGeneratorsFactory
    {
        IFeatureProviderGenerator Create(string description);

        Type GetTypeByDescription(string description);
    }
}
