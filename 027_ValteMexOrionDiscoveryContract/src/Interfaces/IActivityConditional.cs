/*
 * A contract for activities that declare published and requested result types, with a per-endpoint
 * ShouldExecuteSafe check next to ExecuteSafe.
 */
namespace ValteMex.Orion.Discovery.Contract.Interfaces
{
    using System;

    public interface IActivityConditional
    {
        Type[] PublishedResultTypes { get; }

        Type[] RequestedResultTypes { get; }

        bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint);

        void ExecuteSafe(ActivityContext activityContext, DiscoveredEndpointSafe endpoint);
    }
}
