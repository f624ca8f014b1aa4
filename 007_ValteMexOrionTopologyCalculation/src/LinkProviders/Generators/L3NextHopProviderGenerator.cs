/*
 * Returns a Layer 3 next-hop link provider, created with its flag set to true, and ignores the
 * collections, factory and mappers passed to Generate.
 */
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Actions.L3;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.LinkProviders.Generators
{
    internal class L3NextHopProviderGenerator : ILinkProvidersGenerator
    {
        public ILinkProvider Generate(ICollectionsStore collections, INodeFactory factory, List<ILinkMapper> mappers)
        {
            return Layer3NextHopLinkProvider.Create(true);
        }

        public string Description
        {
            get { return KnownTopologyLinkProviders.Layer3NextHopLinkProvider; }
        }
    }
}
