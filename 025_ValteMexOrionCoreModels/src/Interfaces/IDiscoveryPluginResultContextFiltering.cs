/*
 * Filters a whole discovery result down to one plugin's result, using context.
 */
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface IDiscoveryPluginResultContextFiltering
	{
		DiscoveryPluginResultBase GetFilteredPluginResultFromContext(DiscoveryResultBase result);
	}
}
