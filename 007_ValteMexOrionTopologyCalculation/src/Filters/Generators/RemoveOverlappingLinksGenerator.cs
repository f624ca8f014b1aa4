/*
 * Supplies the Layer 2 CAM-based link filter made by CreateByRemoveOverlappingLinks, under the
 * RemoveOverlappingLinks description; the node factory argument is not used.
 */
using ValteMex.Orion.Topology.Framework.Actions.LinkFilters;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Filters.Generators
{
	internal class RemoveOverlappingLinksGenerator : IFilterGenerator
	{
		public INewLinksFilter Generate(INodeFactory factory) => Layer2CamBasedLinksFilter.CreateByRemoveOverlappingLinks();

		public string Description
		{
			get
			{
				return KnownTopologyFilters.RemoveOverlappingLinks;
			}
		}
	}
}
