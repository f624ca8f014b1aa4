/*
 * Makes an inventory step conditional: the base class's ShouldExecute and Execute hooks are
 * overridden to forward to ShouldExecuteSafe and ExecuteSafe. Subclasses then implement only the
 * Safe variants and their published and requested result types.
 */
namespace ValteMex.Orion.Discovery.Contract.Inventory
{
    using System;
    using Interfaces;

    public abstract class InventoryStepConditional : InventoryStep, IActivityConditional
    {
        public abstract Type[] PublishedResultTypes { get; }

        public abstract Type[] RequestedResultTypes { get; }


        public override bool ShouldExecute(DiscoveredEndpoint endpoint)
        {
            return this.ShouldExecuteSafe(endpoint);
        }

        public abstract bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint);

        protected override void Execute(ActivityContext activityContext, DiscoveredEndpoint endpoint)
        {
            this.ExecuteSafe(activityContext, endpoint);
        }

        public abstract void ExecuteSafe(ActivityContext activityContext, DiscoveredEndpointSafe endpoint);
    }
}
