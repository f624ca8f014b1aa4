/*
 * Passes the node factory to a new NetworkSegmentLinkProvider, which later scans every node from
 * it; collections and mappers are ignored, and each call creates a fresh provider.
 */
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.LinkProviders.Generators
{
    internal class NetworkSegmentLinkProviderGenerator : ILinkProvidersGenerator
    {
        public ILinkProvider Generate(ICollectionsStore collections, INodeFactory factory, List<ILinkMapper> mappers)
        {
            return new NetworkSegmentLinkProvider(factory);
        }

        public string Description
        {
            get { return KnownTopologyLinkProviders.NetworkSegmentLinkProvider; }
        }
    }
}
