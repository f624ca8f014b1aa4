/*
 * Returns the subnet gateway provider built from the route table entry list. Neither the
 * collections store nor the configuration is read here.
 */
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.L3;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
    internal class SubnetGatewayGenerator : IFeatureProviderGenerator
    {
        public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config)
        {
            return SubnetGatewayFeatureProvider.CreateFromRouteTableEntryList();
        }

        public string Description => KnownFeatureProviders.SubnetGatewayFeatureProvider;
    }
}
