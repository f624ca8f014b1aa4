/*
 * Contract for checking, reading and applying updates to a map version.
 */
using ValteMex.Orion.Topology.Common.Helpers;

namespace ValteMex.Orion.Topology.Data.DataBaseUpdater
{
    public interface IMapVersionUpdater
    {
        VersionCheckResult CheckMapVersion();
        void UpdateMap();
        string GetMapVersion();
    }
}
