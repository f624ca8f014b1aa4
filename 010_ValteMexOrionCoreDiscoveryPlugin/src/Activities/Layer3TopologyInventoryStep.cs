/*
 * Runs a layer-3 topology inventory over SNMP against one discovered endpoint and, on success,
 * records the poller types it returns on the endpoint's node-poller feature. The step runs only
 * when SNMP node details are already present, requests that feature as input and publishes no
 * result types. The stored SNMP settings are cloned with the endpoint's own IP so the inventory
 * targets this endpoint. Every path ends by adding one activity result: Success, Skipped or
 * Exception.
 */
using System;
using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Core.Pollers;
using ValteMex.Orion.Core.Pollers.Topology.SNMP;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Protocols;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Activities
{
    public class Layer3TopologyInventoryStep : InventoryStepConditional
    {
        /// <summary>
        /// The endpoint itself is the element this step targets.
        /// </summary>
        protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
        {
            return endpoint;
        }

        public override void ExecuteSafe(ActivityContext activityContext, DiscoveredEndpointSafe endpoint)
        {
            if (activityContext == null)
                throw new ArgumentNullException(nameof(activityContext));
            if (endpoint == null)
                throw new ArgumentNullException(nameof(endpoint));

            try
            {
                var discoveredSnmpContext = endpoint.GetFirstProtocolOfType<DiscoveredSnmpContext>();
                var nodeDetails = endpoint.GetFirstFeatureOfType<DiscoveredSnmpNodeDetails>();

                var inventory = new Layer3TopologyInventory();


                // The node vendor from the SNMP node details feeds the inventory settings. If
                // either feature lookup returned null, the member access throws here and the catch
                // below reports it.
                var res =
                    inventory.DoInventory(
                        discoveredSnmpContext.GlobalSettings,
                        discoveredSnmpContext.Settings.CloneWithDifferentIp(endpoint.IPAddress),
                        new SnmpInventorySettings(nodeDetails.Node.Vendor),
                        discoveredSnmpContext.Credentials)

                    as ValteMex.Orion.Pollers.Framework.InventoryPollersResult;

                // The as-cast yields null when DoInventory returns any other result type, so both
                // that case and a non-success outcome are reported as Skipped rather than failed.
                if (res != null && res.Outcome == ValteMex.Orion.Pollers.Framework.ResultState.Success)
                {
                    // The existing DiscoveredNodePollers feature is reused if present, so poller
                    // types from several steps build up on one feature.
                    var pollers = endpoint.GetFirstFeatureOfTypeOrAddNew(() => new DiscoveredNodePollers());
                    pollers.AddPollerTypes(res.PollerTypes);

                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Success));
                }
                else
                {
                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Skipped));
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the null dereferences above, is stored as an Exception
                // outcome carrying only the message, not thrown.
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Exception, ex.Message));
            }
        }


        /// <summary>
        /// This gate relies on SNMP node details, which a discovery step earlier in the chain is
        /// expected to supply, as RequestedResultTypes declares.
        /// </summary>
        public override bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint)
        {
            return (endpoint.GetFirstFeatureOfType<DiscoveredSnmpNodeDetails>() != null);
        }

        public override Type[] PublishedResultTypes
        {
            get { return new Type[0]; }
        }

        public override Type[] RequestedResultTypes
        {
            get
            {
                return new Type[]
                {
                    typeof (DiscoveredSnmpNodeDetails)
                };
            }
        }
    }
}
