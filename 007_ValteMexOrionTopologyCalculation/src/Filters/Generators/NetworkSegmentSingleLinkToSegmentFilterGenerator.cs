/*
 * Supplies the filter made by NetworkSegmentFilter.CreateSingleLinkToSegment, under the
 * SingleLinkToSegment description; the node factory argument is not used.
 */
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Filters.Generators
{
	internal class NetworkSegmentSingleLinkToSegmentFilterGenerator : IFilterGenerator
	{
		public INewLinksFilter Generate(INodeFactory factory) => NetworkSegmentFilter.CreateSingleLinkToSegment();

		public string Description
		{
			get
			{
				return KnownTopologyFilters.SingleLinkToSegment;
			}
		}
	}
}
