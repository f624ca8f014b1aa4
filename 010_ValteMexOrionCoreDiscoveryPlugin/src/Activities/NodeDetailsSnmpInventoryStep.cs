/*
 * Fills in SNMP node details for one discovered endpoint by polling it with a node inventory built
 * from the endpoint's first SNMP context. ShouldExecuteSafe gates the step on that context
 * existing. ExecuteSafe then runs the inventory against the endpoint's own IP and copies the
 * system fields into a DiscoveredSnmpNodeDetails feature. It also merges poller types into
 * DiscoveredNodePollers and adds a MAC feature when the details report MACs. A run ends with
 * Success for a valid inventory, OtherNode for a null or invalid one, or EndpointUnreachable when
 * an exception is thrown.
 */
using System;
using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Core.Models;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Pollers.Node;
using ValteMex.Orion.Core.Pollers.Node.Results;
using ValteMex.Orion.Core.Pollers.Node.Settings;
using ValteMex.Orion.Core.Pollers.Node.SNMP;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Protocols;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Activities
{
    public class NodeDetailsSnmpInventoryStep : InventoryStepConditional
    {

        /// <summary>
        /// The step works on the endpoint itself, not on a child element of it.
        /// </summary>
        protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
        {
            return endpoint;
        }

        public override void ExecuteSafe(ActivityContext activityContext, DiscoveredEndpointSafe endpoint)
        {
            if (activityContext == null)
            {
                throw new System.ArgumentNullException("activityContext");
            }
            if (endpoint == null)
            {
                throw new System.ArgumentNullException("endpoint");
            }

            try
            {
                // There is no null check here; if the context is missing, the dereference below
                // throws and the catch reports EndpointUnreachable.
                var snmpContext = endpoint.GetFirstProtocolOfType<DiscoveredSnmpContext>();
                // MAC collection is turned off for one-shot discovery jobs and turned on for all
                // other jobs.
                var settings = new NodeDetailsInventorySettings() { CollectMAC = !activityContext.DiscoveryFlags.IsOneShotDiscoveryJob };

                var nodeSnmpInventory = new NodeSnmpInventory();
                // The stored SNMP settings are cloned with the endpoint's IP so the polled address
                // is this endpoint. A result of another type becomes null through 'as' and is then
                // handled like a failed validation.
                var inventoryResult = nodeSnmpInventory.DoInventory(snmpContext.GlobalSettings, snmpContext.Settings.CloneWithDifferentIp(endpoint.IPAddress), settings, snmpContext.Credentials) as NodeInventoryResult;

                if(inventoryResult != null && inventoryResult.Validate())
                {
                    //Evaluate SNMP Node Details
                    var discoveredSnmpNodeDetails = endpoint.GetFirstFeatureOfTypeOrAddNew(() => new DiscoveredSnmpNodeDetails(new DiscoveredNode()));
                    // Node details already on the endpoint are reused, and their fields are
                    // overwritten. A repeat run therefore replaces these values rather than adding
                    // a second node.
                    discoveredSnmpNodeDetails.Node.SubType = DiscoveredNodeSubType.SNMP;
                    discoveredSnmpNodeDetails.Node.SysObjectId = inventoryResult.Details.VendorOID;
                    // A credential whose ID is null is stored as 0.
                    discoveredSnmpNodeDetails.Node.CredentialId = snmpContext.Credentials.ID ?? 0;
                    discoveredSnmpNodeDetails.Node.SysDescription = inventoryResult.Details.Description;
                    discoveredSnmpNodeDetails.Node.Location = inventoryResult.Details.Location;
                    discoveredSnmpNodeDetails.Node.Contact = inventoryResult.Details.Contact;
                    // The SNMP version comes from the context settings, not from the inventory
                    // result.
                    discoveredSnmpNodeDetails.Node.SnmpVersion = snmpContext.Settings.ProtocolVersion;
                    discoveredSnmpNodeDetails.Node.SysName = inventoryResult.Details.SysName;
                    discoveredSnmpNodeDetails.Node.SysServices = inventoryResult.Details.SysServices;

                    //Evaluate Discovered Node Pollers
                    var discoveredNodePollers = endpoint.GetFirstFeatureOfTypeOrAddNew(() => new DiscoveredNodePollers());
                    // Poller types from this inventory are added to the endpoint's
                    // DiscoveredNodePollers feature, which is created first if it is absent.
                    discoveredNodePollers.AddPollerTypes(inventoryResult.PollerTypes);

                    //Evaluate MAC Addresses
                    if (inventoryResult.Details.HasMACs())
                    {
                        // The lambda defers building the MAC feature from
                        // inventoryResult.Details.MAC until the endpoint call invokes it.
                        endpoint.GetFirstFeatureOfTypeOrAddNew(() => new DiscoveredSnmpMacAddresses(inventoryResult.Details.MAC));
                    }

                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Success));
                }
                else
                {                   
                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.OtherNode));
                }


            }
            catch (Exception ex)
            {
                // Only the exception message is kept in the result; nothing is logged here.
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.EndpointUnreachable, ex.Message));                
            }
        }

        public override bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint)
        {
            // Returns true when the endpoint carries at least one SNMP context.
            return !(endpoint.GetFirstProtocolOfType<DiscoveredSnmpContext>() == null);
        }

        /// <summary>
        /// Lists the two SNMP feature types this step announces as its output.
        /// </summary>
        public override Type[] PublishedResultTypes
        {
            get
            {
                return new Type[]
                {
                    typeof (DiscoveredSnmpMacAddresses),
                    typeof (DiscoveredSnmpNodeDetails)
                };
            }
        }

        /// <summary>
        /// The step depends on an SNMP context that was published before it runs.
        /// </summary>
        public override Type[] RequestedResultTypes
        {
            get
            {
                return new Type[] { typeof(DiscoveredSnmpContext) };
            }
        }
    }
}
