/*
 * Runs SNMP CPU and memory inventory against a discovered endpoint and records which poller types
 * apply. ExecuteSafe reads the endpoint's SNMP context and node details, and runs both inventories
 * with SNMP settings aimed at the endpoint's own IP address. Poller types are added only when both
 * inventories succeed, and each path inside the try records one activity result: Success, Failed
 * or Error.
 */
using System;
using ValteMex.Orion.Core.Pollers;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Pollers.Framework;

using CpuSnmpInventory = ValteMex.Orion.Core.Pollers.Cpu.SNMP.CpuSnmpInventory;
using MemorySnmpInventory = ValteMex.Orion.Core.Pollers.Memory.SNMP.MemorySnmpInventory;
using SwisLogger = ValteMex.Logging.Log;


namespace ValteMex.Orion.Core.DiscoveryPlugin.Activities
{
    public class CpuMemorySnmpInventoryStep : InventoryStepConditional
    {
        protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
        {
            return endpoint;
        }

        public override void ExecuteSafe(ActivityContext activityContext, DiscoveredEndpointSafe endpoint)
        {
            // Ensure parameters are valid.
            if (activityContext == null)
                throw new ArgumentNullException("activityContext");

            // These null checks sit outside the try, so they throw to the caller rather than
            // becoming an Error result.
            if (endpoint == null)
                throw new ArgumentNullException("endpoint");

            try
            {
                // Get credentials
                var context = endpoint.GetFirstProtocolOfType<DiscoveredSnmpContext>();
                var snmpDeetz = endpoint.GetFirstFeatureOfType<DiscoveredSnmpNodeDetails>();
                // The inventory settings are keyed on the node's sysObjectID taken from the node
                // details feature.
                var isSettings = new SnmpInventorySettings(snmpDeetz.Node.SysObjectId);

                // Each inventory gets its own clone of the SNMP settings with the IP replaced by
                // this endpoint's address, while global settings and credentials are shared.
                var cpuResult = new CpuSnmpInventory().DoInventory(context.GlobalSettings, context.Settings.CloneWithDifferentIp(endpoint.IPAddress), isSettings, context.Credentials) as InventoryPollersResult;
                var memoryResult = new MemorySnmpInventory().DoInventory(context.GlobalSettings, context.Settings.CloneWithDifferentIp(endpoint.IPAddress), isSettings, context.Credentials) as InventoryPollersResult;

                // A partial result counts as Failed: if either inventory does not succeed, no
                // poller types from either one are added.
                if (cpuResult.Outcome == ResultState.Success && memoryResult.Outcome == ResultState.Success)
                {
                    // The endpoint's existing node pollers feature is reused, or a new one is
                    // added, and both sets of poller types go onto that same instance.
                    var pollers = endpoint.GetFirstFeatureOfTypeOrAddNew(() => new DiscoveredNodePollers());
                    pollers.AddPollerTypes(cpuResult.PollerTypes);
                    pollers.AddPollerTypes(memoryResult.PollerTypes);
                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Success));
                }
                else
                {
                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Failed));
                }
            }
            catch (Exception ex)
            {
                // Any exception in the try, such as one caused by a missing SNMP context or
                // missing node details, is recorded as an Error carrying the exception message
                // instead of propagating.
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Error, ex.Message));
            }
        }

        public override bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint)
        {
            // This step runs only when SNMP node details were found, since ExecuteSafe reads the
            // SysObjectId from them.
            return endpoint.GetFirstFeatureOfType<DiscoveredSnmpNodeDetails>() != null;
        }

        public override Type[] PublishedResultTypes
        {
            get
            {
                return new Type[0];
            }
        }

        public override Type[] RequestedResultTypes
        {
            get
            {
                return new Type[] {
                    typeof(DiscoveredSnmpNodeDetails)
                };
            }
        }
    }
}
