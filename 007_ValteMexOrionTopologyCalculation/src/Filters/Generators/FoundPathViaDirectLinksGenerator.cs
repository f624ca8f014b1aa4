/*
 * Supplies the filter engine with a Layer2CamBasedLinksFilter built by its
 * found-path-via-direct-links factory method, and uses the matching known filter name as its
 * description.
 */
using ValteMex.Orion.Topology.Calculation.Filters;
using ValteMex.Orion.Topology.Framework.Actions.LinkFilters;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Filters.Generators
{
	class FoundPathViaDirectLinksGenerator : IFilterGenerator
	{
		public INewLinksFilter Generate(INodeFactory factory) => 
			Layer2CamBasedLinksFilter.CreateByFoundPathViaDirectLinks();

		public string Description { get; } = KnownTopologyFilters.FoundPathViaDirectLinks;
	}
}
