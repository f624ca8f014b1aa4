/*
 * A discovered object tied to a technology polling ID.
 */
namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface IDiscoveredObjectWithTechnology : IDiscoveredObject
	{
		string TechnologyPollingID { get; }
	}
}
