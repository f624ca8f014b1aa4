/*
 * Contract for a producer of feature providers, identified by Description, built from the
 * collections store and calculation configuration.
 */
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
    public interface IFeatureProviderGenerator
    {
        IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config);
        string Description { get; }
    }
}
