/*
 * Contract for a producer of new-links filters, identified by Description, built from a node
 * factory.
 */
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Filters.Generators
{
    public interface IFilterGenerator
    {
        INewLinksFilter Generate(INodeFactory factory);
        string Description { get; }
    }
}
