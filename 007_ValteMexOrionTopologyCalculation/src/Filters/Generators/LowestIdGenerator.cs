/*
 * Supplies the Layer 2 CAM-based link filter made by CreateByLowestId, under the LowestId
 * description; the node factory argument is not used.
 */
using ValteMex.Orion.Topology.Framework.Actions.LinkFilters;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Filters.Generators
{
	public class LowestIdGenerator : IFilterGenerator
	{
		public INewLinksFilter Generate(INodeFactory factory) => Layer2CamBasedLinksFilter.CreateByLowestId();

		public string Description
		{
			get
			{
				return KnownTopologyFilters.LowestId;
			}
		}
	}
}
