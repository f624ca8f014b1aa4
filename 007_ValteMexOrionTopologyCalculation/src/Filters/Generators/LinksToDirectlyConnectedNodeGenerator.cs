/*
 * Supplies the filter engine with a Layer2CamBasedLinksFilter that moves links to a directly
 * connected node, and uses the matching known filter name as its description.
 */
using ValteMex.Orion.Topology.Calculation.Filters;
using ValteMex.Orion.Topology.Framework.Actions.LinkFilters;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Filters.Generators
{
	class LinksToDirectlyConnectedNodeGenerator : IFilterGenerator
	{
		public INewLinksFilter Generate(INodeFactory factory) => 
			Layer2CamBasedLinksFilter.CreateMovingLinksToDirectlyConnectedNode();

		public string Description { get; } = KnownTopologyFilters.LinksToDirectlyConnectedNode;
	}
}
