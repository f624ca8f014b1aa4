/*
 * Contract exposing only a read-only integer count of discovered elements.
 */
namespace ValteMex.Orion.Pollers.Framework
{
	public interface IInventoryProgress
	{
		int DiscoveredElements { get; }
	}
}
