/*
 * Runs a WMI inventory against a discovered endpoint and turns the result into node details,
 * poller types and, when present, MAC addresses stored as features on the endpoint.
 * ShouldExecuteSafe admits only endpoints with a WMI context. ExecuteSafe polls with that
 * context's settings retargeted to the endpoint's IP and records one activity result: NoResponse
 * for a missing or invalid result, Ok after the features are filled, or Exception when anything in
 * the try block throws. PublishedResultTypes names the two features it can add.
 */
using System;

using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Pollers.Node.Results;
using ValteMex.Orion.Core.Pollers.Node.Settings;
using ValteMex.Orion.Core.Pollers.Node.WMI;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Protocols;

using ValteMex.Orion.Core.Common;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Activities
{
    public class NodeDetailsWmiInventoryStep : InventoryStepConditional
    {

        protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
        {
            return endpoint;
        }

        public override void ExecuteSafe(ActivityContext activityContext, DiscoveredEndpointSafe endpoint)
        {
            // Null arguments are rejected before the try block, so they reach the caller rather
            // than becoming an Exception outcome.
            if (activityContext == null)
                throw new ArgumentNullException("activityContext");
            if (endpoint == null)
                throw new ArgumentNullException("endpoint");

            try
            {
                var wmiContext = endpoint.GetFirstProtocolOfType<DiscoveredWmiContext>();

                // MAC collection is requested only when the job is not a one-shot discovery.
                var settings = new NodeDetailsInventorySettings
                    {
                        CollectMAC = !activityContext.DiscoveryFlags.IsOneShotDiscoveryJob
                    };

                var inventory = new NodeWmiInventory();
                var inventoryResult = inventory.DoInventory(wmiContext.GlobalSettings,
                                                            wmiContext.Settings.CloneWithDifferentIp(endpoint.IPAddress),
                                                            settings, wmiContext.Credentials) as WinNodeInventoryResult;

                // A result of another type casts to null and, like one failing Validate, is
                // reported as NoResponse without touching any feature.
                if (inventoryResult == null || !inventoryResult.Validate())
                {
                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.NoResponse));
                }
                else
                {
                    // Each field below is overwritten from the inventory, whether the helper
                    // returns an existing feature or one built by the factory.
                    var nodeDetails = endpoint.GetFirstFeatureOfTypeOrAddNew(() => new DiscoveredWmiNodeDetails(new DiscoveredNode()));
                    nodeDetails.Node.SubType = DiscoveredNodeSubType.WMI;
                    // A credential without an ID is stored as 0.
                    nodeDetails.Node.CredentialId = wmiContext.Credentials.ID ?? 0;
                    nodeDetails.Node.SysDescription = inventoryResult.Details.Description;
                    nodeDetails.Node.SysName = inventoryResult.Details.SysName;
                    nodeDetails.WinVersion = inventoryResult.Details.Version;
                    // The machine type is derived from the raw WMI machine type together with the
                    // Windows version just stored, so that assignment must stay before this one.
                    nodeDetails.Node.MachineType = NodeDetailHelper.GetWindowsMachineType(inventoryResult.Details.MachineType, nodeDetails.WinVersion);

                    var nodePollers = endpoint.GetFirstFeatureOfTypeOrAddNew(() => new DiscoveredNodePollers());
                    nodePollers.AddPollerTypes(inventoryResult.PollerTypes);


                    // No MAC feature is requested when the details report no MACs.
                    if (inventoryResult.Details.HasMACs())
                    {
                        endpoint.GetFirstFeatureOfTypeOrAddNew(
                            () => new DiscoveredWmiMacAddresses(inventoryResult.Details.MAC));
                    }

                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Ok));
                }

            }
            catch (Exception ex)
            {
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Exception, ex.Message));
            }
        }

        public override bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint)
        {
            return endpoint.GetFirstProtocolOfType<DiscoveredWmiContext>() != null;
        }

        public override Type[] PublishedResultTypes 
        {
            get { return new[] { typeof(DiscoveredWmiMacAddresses), typeof(DiscoveredWmiNodeDetails) }; }
        }

        public override System.Type[] RequestedResultTypes
        {
            get { return new[] { typeof(DiscoveredWmiContext) }; }
        }
    }
}
