/*
 * A discovered object that recognizes its grouped object types and copies itself.
 */
namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface IDiscoveredObjectGroup : IDiscoveredObject
	{
		bool IsMyGroupedObjectType(IDiscoveredObject discoveredObject);
		IDiscoveredObjectGroup CopyGroup();
	}
}
