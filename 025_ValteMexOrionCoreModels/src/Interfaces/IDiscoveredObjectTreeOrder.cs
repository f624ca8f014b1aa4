/*
 * Gives a discovered object its display order in the tree.
 */
namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface IDiscoveredObjectTreeOrder
	{
		int DisplayOrder { get; }
	}
}
