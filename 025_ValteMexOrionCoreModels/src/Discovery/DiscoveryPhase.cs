/*
 * Phases of a discovery run, starting from Unknown at zero.
 */
namespace ValteMex.Orion.Core.Models.Discovery
{
	public enum DiscoveryPhase
	{
		Unknown,
		Detection,
		Inventory,
		Processing,
		Importing
	}
}
