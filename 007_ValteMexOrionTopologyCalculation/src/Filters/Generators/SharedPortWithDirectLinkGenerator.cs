/*
 * Supplies the Layer 2 CAM-based link filter made by CreateBySharedPortWithDirectLink, under the
 * SharedPortWithDirectLink description; the node factory argument is not used.
 */
using ValteMex.Orion.Topology.Framework.Actions.LinkFilters;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Filters.Generators
{
	internal class SharedPortWithDirectLinkGenerator : IFilterGenerator
	{
		public INewLinksFilter Generate(INodeFactory factory) => Layer2CamBasedLinksFilter.CreateBySharedPortWithDirectLink();

		public string Description
		{
			get
			{
				return KnownTopologyFilters.SharedPortWithDirectLink;
			}
		}
	}
}
