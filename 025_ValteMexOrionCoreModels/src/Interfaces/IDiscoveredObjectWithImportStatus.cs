/*
 * Exposes a discovered object's import status flags.
 */
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface IDiscoveredObjectWithImportStatus
	{
		NetObjectStatus ImportStatus { get; }
	}
}
