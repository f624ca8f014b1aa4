/*
 * Marks an endpoint that has an SNMP protocol context for SNMP status and response-time polling by
 * adding those sub-poller types to its node-pollers feature. The step is gated on the same SNMP
 * context that it requests as input, and it publishes no result types. A missing context gives a
 * Failure result, and an exception gives an Error result with its message.
 */
using System;
using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Protocols;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Activities
{
    public class StatusResponseTimeSnmpInventoryStep : InventoryStepConditional
    {
        public override void ExecuteSafe(ActivityContext activityContext, DiscoveredEndpointSafe endpoint)
        {
            if (activityContext == null)
                throw new ArgumentNullException("activityContext");

            if (endpoint == null)
                throw new ArgumentNullException("endpoint");

            try
            {
                var discoveredSnmpCredentialSettings = endpoint.GetFirstProtocolOfType<DiscoveredSnmpContext>();
                // The context is checked again here even though ShouldExecuteSafe already gates on
                // it, so a direct call without SNMP reports Failure.
                if (discoveredSnmpCredentialSettings != null)
                {
                    // Reuses the endpoint's pollers feature when one exists, so types added by
                    // other steps are kept alongside these.
                    var nodePollers = endpoint.GetFirstFeatureOfTypeOrAddNew(() => new DiscoveredNodePollers());
                    nodePollers.AddPollerTypes(NodeResponseTimeSnmpPoller.SubPollerTypes);

                    endpoint.AddActivityResult(GetBasicResult(ValteMex.Orion.Discovery.Contract.Enums.DiscoveryOutcome.Success));
                }
                else
                    endpoint.AddActivityResult(GetBasicResult(ValteMex.Orion.Discovery.Contract.Enums.DiscoveryOutcome.Failure));
            }
            catch(Exception ex)
            {
                endpoint.AddActivityResult(GetBasicResult(ValteMex.Orion.Discovery.Contract.Enums.DiscoveryOutcome.Error, ex.Message));
            }
        }

        protected override ValteMex.Orion.Discovery.Contract.DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
        {
            return endpoint;
        }

        /// <summary>
        /// Gates execution on an SNMP protocol context being present on the endpoint.
        /// </summary>
        public override bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint)
        {
            return (endpoint.GetFirstProtocolOfType<DiscoveredSnmpContext>() != null);
        }

        public override Type[] PublishedResultTypes
        {
            get { return new Type[] { }; }
        }

        public override Type[] RequestedResultTypes
        {
            get { return new[] {typeof (DiscoveredSnmpContext), }; }
        }

    }
}
