/*
 * Contract for a producer of link providers, identified by Description, built from the collections
 * store, a node factory and a list of link mappers.
 */
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.LinkProviders.Generators
{
    public interface ILinkProvidersGenerator
    {
        ILinkProvider Generate(ICollectionsStore collections, INodeFactory factory, List<ILinkMapper> mappers);

        string Description { get; }
    }
}
