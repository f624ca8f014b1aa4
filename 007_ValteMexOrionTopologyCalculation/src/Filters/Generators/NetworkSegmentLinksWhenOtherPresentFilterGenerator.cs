/*
 * Supplies the filter made by NetworkSegmentFilter.CreateRemoveSegmentLinksWhenOtherPresent, under
 * the matching KnownTopologyFilters description; the node factory is not used.
 */
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Filters.Generators
{
	internal class NetworkSegmentLinksWhenOtherPresentFilterGenerator : IFilterGenerator
	{
		public INewLinksFilter Generate(INodeFactory factory) => NetworkSegmentFilter.CreateRemoveSegmentLinksWhenOtherPresent();

		public string Description
		{
			get
			{
				return KnownTopologyFilters.RemoveSegmentLinksWhenOtherPresent;
			}
		}
	}
}
