/*
 * Supplies the Layer 2 CAM-based link filter made by CreateByRemoveLinksToDuplicateMacAddress,
 * under the RemoveLinksToDuplicateMacAddress description; the node factory argument is not used.
 */
using ValteMex.Orion.Topology.Framework.Actions.LinkFilters;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Filters.Generators
{
	internal class RemoveLinksToDuplicateMacAddressGenerator : IFilterGenerator
	{
		public INewLinksFilter Generate(INodeFactory factory) => Layer2CamBasedLinksFilter.CreateByRemoveLinksToDuplicateMacAddress();

		public string Description
		{
			get
			{
				return KnownTopologyFilters.RemoveLinksToDuplicateMacAddress;
			}
		}
	}
}
