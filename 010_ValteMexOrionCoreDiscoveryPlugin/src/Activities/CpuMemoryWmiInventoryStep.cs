/*
 * Runs CPU and memory WMI inventory against a discovered endpoint and records the poller types
 * found on the endpoint's node-pollers feature. The step runs only when a WMI node-details feature
 * is present, which is also the one result type it requests. Both inventories use the endpoint's
 * WMI global settings and credentials, connection settings re-targeted to the endpoint's IP, and
 * settings built from the detected Windows version. Any exception in the try block is turned into
 * an Error activity result carrying its message.
 */
using System;
using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Core.Pollers;
using ValteMex.Orion.Core.Pollers.Cpu.WMI;
using ValteMex.Orion.Core.Pollers.Memory.WMI;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Activities
{
    public class CpuMemoryWmiInventoryStep : InventoryStepConditional
    {
        protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
        {
            return endpoint;
        }

        /// <summary>
        /// Null arguments throw before the try block, so they propagate instead of becoming an
        /// Error result.
        /// </summary>
        public override void ExecuteSafe(ActivityContext activityContext, DiscoveredEndpointSafe endpoint)
        {
            if (activityContext == null)
                throw new ArgumentNullException("activityContext");

            if (endpoint == null)
                throw new ArgumentNullException("endpoint");

            try
            {
                // If either lookup returns null, the next dereference throws and the catch reports
                // an Error result.
                DiscoveredWmiContext wmiDetails = endpoint.GetFirstProtocolOfType<DiscoveredWmiContext>();
                DiscoveredWmiNodeDetails nodeeDetails = endpoint.GetFirstFeatureOfType<DiscoveredWmiNodeDetails>();
                // One settings object, keyed by the detected Windows version, is shared by the CPU
                // and memory inventories.
                WmiInventorySettings inventorySettings = new WmiInventorySettings(nodeeDetails.WinVersion);
                // The "as" cast yields null for any other result type, and reading Outcome on it
                // then lands in the catch.
                InventoryPollersResult cpuResult = new CpuWmiInventory().DoInventory(
                    wmiDetails.GlobalSettings, 
                    wmiDetails.Settings.CloneWithDifferentIp(endpoint.IPAddress), 
                    inventorySettings, 
                    wmiDetails.Credentials) as InventoryPollersResult;

                InventoryPollersResult memoryResult = new MemoryWmiInventory().DoInventory(
                    wmiDetails.GlobalSettings,
                    wmiDetails.Settings.CloneWithDifferentIp(endpoint.IPAddress),
                    inventorySettings,
                    wmiDetails.Credentials) as InventoryPollersResult;

                // Both inventories must succeed; if either fails, neither set of poller types is
                // recorded.
                if (cpuResult.Outcome == ResultState.Success && memoryResult.Outcome == ResultState.Success)
                {
                    // An existing pollers feature is reused, so these types add to ones other
                    // steps may already have recorded.
                    DiscoveredNodePollers nodePollers = endpoint.GetFirstFeatureOfTypeOrAddNew(() => new DiscoveredNodePollers());
                    nodePollers.AddPollerTypes(cpuResult.PollerTypes);
                    nodePollers.AddPollerTypes(memoryResult.PollerTypes);
                    endpoint.AddActivityResult(GetBasicResult(ValteMex.Orion.Discovery.Contract.Enums.DiscoveryOutcome.Success));
                }
                else
                {
                    endpoint.AddActivityResult(GetBasicResult(ValteMex.Orion.Discovery.Contract.Enums.DiscoveryOutcome.Failure));
                }
            }
            catch (Exception ex)
            {
                endpoint.AddActivityResult(GetBasicResult(ValteMex.Orion.Discovery.Contract.Enums.DiscoveryOutcome.Error, ex.Message));
            }
        }

        public override bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint)
        {
            return (endpoint.GetFirstFeatureOfType<DiscoveredWmiNodeDetails>() != null);
        }

        public override Type[] PublishedResultTypes
        {
            get { return new Type[0]; }
        }

        public override Type[] RequestedResultTypes
        {
            get { return new[] { typeof(DiscoveredWmiNodeDetails) }; }
        }
    }
}
