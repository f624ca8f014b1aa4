/*
 * Merges another plugin result into this one, using an object mapping and an optional profile ID.
 */
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Core.Models.Interfaces
{
	public interface IDiscoveryPluginResultMerge
	{
		void MergeResults(
			DiscoveryPluginResultBase otherResults,
			DiscoveryPluginResultObjectMapping objectMapping,
			int? profileId);
	}
}
