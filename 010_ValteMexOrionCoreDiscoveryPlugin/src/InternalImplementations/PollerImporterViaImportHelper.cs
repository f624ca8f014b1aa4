/*
 * Implements IPollerImporter by passing each assignment to ImportHelper.AddPoller and returning
 * its result unchanged.
 */
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces;

namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalImplementations
{
    class PollerImporterViaImportHelper : IPollerImporter
    {
        public bool AddPoller(PollerAssignment pollerAssignment)
        {
            return ImportHelper.AddPoller(pollerAssignment);
        }
    }
}
