/*
 * Runs an SNMP layer 2 topology inventory against a discovered endpoint and records the outcome on
 * it. ShouldExecuteSafe admits only endpoints that already carry SNMP node details, which
 * RequestedResultTypes also lists. ExecuteSafe then polls with the endpoint's SNMP context and
 * node vendor, appends the returned poller types to the endpoint's pollers feature, and may attach
 * a VLAN feature. Each pass through the try block records one activity result: Ok, NoResponse or
 * Exception.
 */
using System;
using System.Linq;

using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Core.Pollers.Topology.Settings;
using ValteMex.Orion.Core.Pollers.Topology.SNMP;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Features;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Protocols;



namespace ValteMex.Orion.Core.DiscoveryPlugin.Activities
{
    public class Layer2TopologyInventoryStep : InventoryStepConditional
    {
        protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
        {
            return endpoint;
        }

        public override void ExecuteSafe(ActivityContext activityContext, DiscoveredEndpointSafe endpoint)
        {
            // These argument checks sit outside the try block, so a null argument reaches the
            // caller instead of being recorded as an Exception outcome.
            if (activityContext == null) 
                throw new ArgumentNullException("activityContext");
            if (endpoint == null) 
                throw new ArgumentNullException("endpoint");

            try
            {
                // If either lookup returns null, the member access below throws and the catch
                // records an Exception result with that message.
                var snmpContext = endpoint.GetFirstProtocolOfType<DiscoveredSnmpContext>();
                var nodeDetails = endpoint.GetFirstFeatureOfType<DiscoveredSnmpNodeDetails>();

                var inventorySettings = new Layer2TopologyInventorySettings(nodeDetails.Node.Vendor, activityContext.DiscoveryFlags.IsOneShotDiscoveryJob);
                var inventory = new Layer2TopologyInventory();
                // The stored SNMP settings are cloned with the endpoint's own IP so the poll
                // targets this endpoint; the cast yields null for any other result type, which is
                // then handled like a failed poll.
                var inventoryResult = inventory.DoInventory(snmpContext.GlobalSettings, snmpContext.Settings.CloneWithDifferentIp(endpoint.IPAddress),
                                                            inventorySettings, snmpContext.Credentials) as Layer2TopologyInventoryResult;

                if (inventoryResult != null && inventoryResult.Outcome == ValteMex.Orion.Pollers.Framework.ResultState.Success)
                {
                    var nodePollers = endpoint.GetFirstFeatureOfTypeOrAddNew(() => new DiscoveredNodePollers());
                    lock (nodePollers.PollerTypesSyncRoot)
                    {
                        nodePollers.PollerTypes.AddRange(inventoryResult.PollerTypes);

                        // A VLAN feature is added only with at least one VLAN item and a poller
                        // type whose name contains Topology_PortsMap; for example, 3 VLANs with
                        // poller Topology_PortsMap_X adds it, while 0 VLANs or no such poller does
                        // not.
                        if (inventoryResult.Vlans.VlanItems.Count > 0 &&
                            (inventoryResult.PollerTypes.Any(p => p.Contains("Topology_PortsMap"))))
                        {
                            var vlanDetails = new DiscoveredNodeVlans { Vlans = inventoryResult.Vlans };
                            endpoint.AddFeature(vlanDetails);
                        }

                    }
                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Ok));
                }
                else
                {
                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.NoResponse));
                }

            }
            catch (Exception ex)
            {
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Exception, ex.Message));
            }
        }

        public override bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint)
        {
            return endpoint.GetFirstFeatureOfType<DiscoveredSnmpNodeDetails>() != null;
        }

        public override Type[] PublishedResultTypes { get { return new Type[0]; } }

        public override Type[] RequestedResultTypes
        {
            get { return new[] { typeof(DiscoveredSnmpNodeDetails) }; }
        }
    }
}
