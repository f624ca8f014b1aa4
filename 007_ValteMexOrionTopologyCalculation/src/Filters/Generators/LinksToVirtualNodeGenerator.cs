/*
 * Supplies a Layer2CamBasedLinksFilter that moves links to a virtual node; the node factory is
 * passed through so the filter can create such nodes.
 */
using ValteMex.Orion.Topology.Calculation.Filters;
using ValteMex.Orion.Topology.Framework.Actions.LinkFilters;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Filters.Generators
{
	class LinksToVirtualNodeGenerator : IFilterGenerator
	{
		public INewLinksFilter Generate(INodeFactory factory) =>
			Layer2CamBasedLinksFilter.CreateMovingLinksToVirtualNode(factory);

		public string Description { get; } = KnownTopologyFilters.LinksToVirtualNode;
	}
}
