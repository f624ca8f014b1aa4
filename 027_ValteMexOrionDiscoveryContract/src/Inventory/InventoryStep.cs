/*
 * Base for inventory steps that run as activities against one endpoint. Invoke picks the targeted
 * element, or DiscoveredElement.Dummy when TargetsElement is false. It attaches a discovery method
 * named after the concrete step type and runs the base activity, then adds the elapsed time to
 * that method even if the activity throws. RunAndWatch reports growth in discovered objects once a
 * second while an action runs.
 */
using System;
using System.Threading;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Discovery.Contract.Inventory
{
    public abstract class InventoryStep : Activity
    {
        /// <summary>
        /// This holds the count already reported and persists across calls on the same step, so a
        /// later run reports only counts above it.
        /// </summary>
        int lastDiscoveredObjectsCount;

        protected abstract DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint);
        
        protected virtual bool TargetsElement
        {
            get { return true; }
        }

        public virtual bool ShouldExecute(DiscoveredEndpoint endpoint)
        {
            return false;
        }

        public override void Invoke(ActivityContext inventoryContext, DiscoveredEndpoint endpoint)
        {
            if (inventoryContext == null)
            {
                throw new ArgumentNullException("activityContext");
            }

            if (endpoint == null)
            {
                throw new ArgumentNullException("endpoint");
            }

            DiscoveredElement element;
            if (TargetsElement)
            {
                element = this.GetTargetElement(endpoint);
            }
            else
            {
                element = DiscoveredElement.Dummy;
            }

            var discoveryMethod = new DiscoveryMethod(this.GetType().Name);
            element.AddDiscoveryMethod(discoveryMethod);
            // Timing starts after the element lookup, so only the base activity's run is measured.
            var watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                base.Invoke(inventoryContext, endpoint);
            }
            finally
            {
                watch.Stop();
                discoveryMethod.DiscoveryDuration += watch.Elapsed;
            }
        }

        protected void RunAndWatch(IInventoryProgress progressHandler, string objectName, Action performedAction)
        {
            if (performedAction == null)
                throw new ArgumentNullException("performedAction");

            using (new System.Threading.Timer((o) =>
                {
                    if(progressHandler != null)
                    {
                        var newObjectCount = progressHandler.DiscoveredElements;
                        // Example: readings of 5 and then 8 report 5 and then 3; an unchanged or
                        // lower reading reports nothing.
                        if (newObjectCount > lastDiscoveredObjectsCount)
                        {
                            RaiseActivityProgress(orionDiscoveryJobProgressInfo =>
                                                        orionDiscoveryJobProgressInfo.IncreaseDiscoveredObjectsCount(
                                                            objectName, newObjectCount - lastDiscoveredObjectsCount));
                            lastDiscoveredObjectsCount = newObjectCount;
                        }
                    }
                }, null, 1000, 1000))
            {
                // The timer is disposed when the action returns or throws, which ends the ticks.
                performedAction();
            }
        }
    }
}
