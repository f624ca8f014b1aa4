/*
 * Implements IAddVolume by passing its arguments to ImportHelper.AddVolume, returning that result
 * and its volume id.
 */
namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalImplementations
{
	using Orion.Core.Common.Models;
	using Orion.Core.DiscoveryPlugin.InternalInterfaces;

    internal class AddVolumeViaImportHelper : IAddVolume
    {
        public bool AddVolume(Volume vol, int polInterval, int statCollection, int rediscoveryInterval, out int volumeId)
        {
            return ImportHelper.AddVolume(vol, polInterval, statCollection, rediscoveryInterval,out volumeId);
        }
    }
}
