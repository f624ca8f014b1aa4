/*
 * Adds the ICMP response-time sub-poller types to every discovered endpoint's node-poller feature.
 * ShouldExecuteSafe always returns true and the step neither requests nor publishes result types,
 * so it does not depend on SNMP or on the order of other steps.
 */
using System;
using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Inventory;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Activities
{
    /// <summary>
    /// Activity for node discovery PluginStep: inventorying Node data.
    /// Adds the <see cref="NodeResponseTimeIcmpPoller"/> sub-poller types to
    /// the discovered node.
    /// </summary>
    public class StatusResponseTimeIcmpInventoryStep : InventoryStepConditional
    {
        public override void ExecuteSafe(ActivityContext activityContext, DiscoveredEndpointSafe endpoint)
        {
            if (activityContext == null)
                throw new ArgumentNullException(nameof(activityContext));

            if (endpoint == null)
                throw new ArgumentNullException(nameof(endpoint));

            try
            {
                
                // Gets the shared poller feature, or creates and attaches it, so these types join
                // whatever earlier steps added.
                var pollers = endpoint.GetFirstFeatureOfTypeOrAddNew(() => new DiscoveredNodePollers());
                pollers.AddPollerTypes(NodeResponseTimeIcmpPoller.SubPollerTypes);
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Success));
            }
            catch (Exception ex)
            {
                // Failures are recorded on the endpoint as an Exception outcome with the message,
                // not rethrown.
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Exception, ex.Message));
            }
        }

        protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
        {
            return endpoint;
        }

        public override bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint)
        {
            // There is no precondition, so this step runs for every endpoint.
            return true;
        }

        public override Type[] PublishedResultTypes
        {
            get { return new Type[0]; }
        }

        public override Type[] RequestedResultTypes
        {
            get { return new Type[0]; }
        }
    }
}
