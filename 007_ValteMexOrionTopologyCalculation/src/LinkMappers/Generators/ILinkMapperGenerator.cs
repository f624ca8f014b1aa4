/*
 * Contract for a producer of link mappers, identified by Description, built from the collections
 * store and a node factory.
 */
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.LinkMappers.Generators
{
    public interface ILinkMapperGenerator
    {
        ILinkMapper Generate(ICollectionsStore collections, INodeFactory factory);
        string Description { get; }
    }
}
