/*
 * Returns a Layer 3 subnet link provider restricted by the calculation helper's SubnetFilter and
 * created with its flag set to false; the collections, factory and mappers are not used.
 */
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Actions.L3;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.LinkProviders.Generators
{
    internal class L3SubnetProviderGenerator : ILinkProvidersGenerator
    {
        public ILinkProvider Generate(ICollectionsStore collections, INodeFactory factory, List<ILinkMapper> mappers)
        {
            var helper = new CalculationHelper();
            return Layer3SubnetLinkProvider.Create(helper.SubnetFilter, false);
        }

        public string Description
        {
            get { return KnownTopologyLinkProviders.Layer3SubnetLinkProvider; }
        }
    }
}
