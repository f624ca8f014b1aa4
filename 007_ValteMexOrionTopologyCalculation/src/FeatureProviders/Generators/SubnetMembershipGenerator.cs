/*
 * Returns the subnet membership provider built from the interface address list. Nothing is read
 * from the collections store or the calculation configuration.
 */
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.L3;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
    internal class SubnetMembershipGenerator : IFeatureProviderGenerator
    {
        public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config)
        {
            return SubnetMembershipFeatureProvider.CreateFromInterfaceAddressList();
        }

        public string Description => KnownFeatureProviders.SubnetMembershipFeatureProvider;
    }
}
