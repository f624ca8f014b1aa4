/*
 * Declares adding one poller assignment, with the outcome reported as a bool.
 */
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces
{
    internal interface IPollerImporter
    {
        bool AddPoller(PollerAssignment pollerAssignment);
    }
}
