/*
 * Discovers Windows volumes over WMI for an endpoint that already has a WMI context and WMI node
 * details. The node details supply the Windows version for the inventory settings. The inventory
 * runs against the endpoint's IP, wrapped in RunAndWatch for one-shot jobs. A successful, valid,
 * non-empty result becomes a DiscoveredWmiVolumes feature, and a failed or invalid result adds
 * UnknownError. Any exception adds EndpointUnreachable, and every path that does not throw also
 * gets a default result at the end.
 */
using System;
using System.Collections.Generic;
using System.Net;
using ValteMex.Logging;
using ValteMex.Orion.Core.DiscoveryPlugin.Devices;
using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Pollers;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.WMI;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Activities
{
    public class VolumesWmiInventoryStep : InventoryStepConditional
    {
        private static readonly Log log = new Log();
        public override void ExecuteSafe(ActivityContext activityContext, DiscoveredEndpointSafe endpoint)
        {
            if (activityContext == null)
            {
                throw new ArgumentNullException("activityContext");
            }
            if (endpoint == null)
            {
                throw new ArgumentNullException("endpoint");
            }

            try
            {
                var wmiContext = endpoint.GetFirstProtocolOfType<DiscoveredWmiContext>();
                // This lookup relies on ShouldExecuteSafe; if the feature is missing, the next
                // line throws into the catch.
                var nodeDetails = endpoint.GetFirstFeatureOfType<DiscoveredWmiNodeDetails>();

                WmiInventorySettings inventorySettings = new WmiInventorySettings(nodeDetails.WinVersion);

                // The result starts as null, so a run that never assigns it reaches the throw
                // below.
                VolumesWmiInventoryResult volumesInventoryResult = null;
                var inventory = new VolumesWmiInventory();
                if (activityContext.DiscoveryFlags.IsOneShotDiscoveryJob)
                {
                    // For one-shot jobs the call is handed to RunAndWatch with the label
                    // "Volumes". The lambda assigns the captured local, which is read after
                    // RunAndWatch returns.
                    RunAndWatch(inventory, "Volumes", () => volumesInventoryResult = DoWmiVolumesInventory(inventory, wmiContext, inventorySettings, endpoint.IPAddress));
                }
                else
                {
                    volumesInventoryResult = DoWmiVolumesInventory(inventory, wmiContext, inventorySettings, endpoint.IPAddress);
                }
                if (volumesInventoryResult != null)
                {
                    if (volumesInventoryResult.Outcome == ResultState.Success && volumesInventoryResult.Validate())
                    {
                        // Zero volumes still counts as success, but no feature is added.
                        if (volumesInventoryResult.Volumes.Count > 0)
                        {
                            // Volumes takes the same list object, while PollerTypes is copied into
                            // a new List<string>.
                            var discoveredVolumes = new DiscoveredWmiVolumes()
                                                    {
                                                        Volumes = volumesInventoryResult.Volumes,
                                                        PollerTypes = new List<string>(volumesInventoryResult.PollerTypes)
                                                    };
                            endpoint.AddFeature(discoveredVolumes);
                        }
                    }
                    else if (volumesInventoryResult.Error != null)
                    {
                        // The error's string form becomes the result message.
                        endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.UnknownError, volumesInventoryResult.Error.ToString()));
                    }
                    else
                    {
                        endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.UnknownError));
                    }
                }
                else
                {
                    // Thrown so the catch below turns a null result into a logged
                    // EndpointUnreachable result.
                    throw new NullReferenceException("Inventory result can't be null");
                }
            }
            catch (Exception ex)
            {
                // The message names the endpoint by Name, not by IP.
                var message = string.Format("Unable to discover WMI volumes on endpoint {0}: {1}", endpoint.Name, ex.Message);
                log.Info(message);
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.EndpointUnreachable, message));
                // The return skips the default result below, so an exception produces only the
                // EndpointUnreachable entry.
                return;
            }

            // This result is added after success, after an empty result and after both
            // UnknownError branches, since none of them returns early.
            endpoint.AddActivityResult(GetBasicResult());
        }

        private VolumesWmiInventoryResult DoWmiVolumesInventory(VolumesWmiInventory inventory, DiscoveredWmiContext wmiContext, WmiInventorySettings inventorySettings, IPAddress ip)
        {
            // The settings are cloned with the given IP, and a result of another type comes back
            // as null.
            return inventory.DoInventory(wmiContext.GlobalSettings, wmiContext.Settings.CloneWithDifferentIp(ip), inventorySettings, wmiContext.Credentials) as VolumesWmiInventoryResult;
        }

        protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
        {
            return endpoint;
        }

        /// <summary>
        /// Both the WMI context and the WMI node details are required, because ExecuteSafe reads
        /// the Windows version from the node details.
        /// </summary>
        public override bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint)
        {
            return (endpoint.GetFirstProtocolOfType<DiscoveredWmiContext>() != null) &&
                   (endpoint.GetFirstFeatureOfType<DiscoveredWmiNodeDetails>() != null);
        }


        public override Type[] PublishedResultTypes
        {
            get
            {
                return new[]
                {
                    typeof (DiscoveredWmiVolumes)
                };
            }
        }

        public override Type[] RequestedResultTypes
        {
            get
            {
                return new[]
                {
                    typeof (DiscoveredWmiContext),
                    typeof (DiscoveredWmiNodeDetails)
                };
            }
        }
    }
}
