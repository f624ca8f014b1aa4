/*
 * Adds a volume with its intervals, returning a bool plus a volume ID through out.
 */
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces
{
    internal interface IAddVolume
    {
        bool AddVolume(Volume vol, int polInterval, int statCollection, int rediscoveryInterval, out int volumeId);
    }
}
