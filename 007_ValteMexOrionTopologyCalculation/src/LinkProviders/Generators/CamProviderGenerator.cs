/*
 * Returns a CAM table link provider labelled "CAM table links" and ignores the collections, node
 * factory and mappers it receives; Description gives the matching known provider key.
 */
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Actions.LinkProviders;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.LinkProviders.Generators
{
    internal class CamProviderGenerator : ILinkProvidersGenerator
    {
        public ILinkProvider Generate(ICollectionsStore collections, INodeFactory factory, List<ILinkMapper> mappers)
        {
            return CamLinkProvider.Create("CAM table links");
        }

        public string Description
        {
            get { return KnownTopologyLinkProviders.CamLinkProvider; }
        }
    }
}
