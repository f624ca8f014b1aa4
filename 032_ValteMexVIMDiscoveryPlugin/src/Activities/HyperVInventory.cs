/*
 * For endpoints that carry a DiscoveredHyperVFeatureModel, records a success result, then runs an
 * inventory over the endpoint's WMI context and queues each returned IP address as a new endpoint.
 * The inventory step is skipped for one-shot discovery jobs. ShouldExecute gates the step: a dead
 * endpoint gets a Warning result and is refused, while a live one runs only when the feature is
 * present. Execute asks DoInventoryInstance, which lazily defaults to HyperVPollerGeneric, for a
 * HyperVInventoryResult. It builds each new endpoint with
 * VimInventory.CreateEndpointFromIpAddress, passing on the source endpoint's HopLeftCount.
 */
using System;
using System.Linq;
using System.Net;
using ValteMex.Logging;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.VIM.Pollers.HyperV.Results;
using ValteMex.VIM.Pollers.HyperV.Settings;
using ValteMex.VIM.Pollers.HyperV.WMI;

namespace ValteMex.VIM.DiscoveryPlugin.Activities
{
    public class HyperVInventory : InventoryStep
    {
        private static Log log = new Log();
        /// <summary>
        /// Backing field for DoInventoryInstance; it stays null until the getter or setter first
        /// runs.
        /// </summary>
        private IInventory doInventoryInstance;

        internal IInventory DoInventoryInstance
        {
            get
            {
                // The default poller is created on the first read and then kept, so later reads
                // return the same instance; a value set earlier takes its place.
                return doInventoryInstance ?? (doInventoryInstance = new HyperVPollerGeneric());
            }
            set
            {
                // Null is rejected, so once a poller is set the lazy default in the getter never
                // applies.
                doInventoryInstance = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public override bool ShouldExecute(DiscoveredEndpoint endpoint)
        {
            // Fetched before the liveness check but used only for the final answer.
            var hyperV = endpoint.GetFirstFeatureOfType<ValteMex.VIM.Contract.Model.DiscoveredHyperVFeatureModel>();

            log.DebugFormat("Hyper-V inventory phase - should execute on {0}.", endpoint.ToText());

            // A dead endpoint yields false even when it has the feature, and unlike a missing
            // feature it leaves a Warning result behind.
            if (!endpoint.IsAlive)
            {
                endpoint.AddActivityResult(new ActivityResultBase
                {
                    ActivityType = this.GetType(),
                    Message = "Hyper-V inventory - endpoint not alive.",
                    Outcome = DiscoveryOutcome.Warning
                });

                return false;
            }

            return hyperV != null;
        }

        protected override void Execute(ActivityContext activityContext, DiscoveredEndpoint endpoint)
        {
            log.DebugFormat("Hyper-V inventory phase start on {0}.", endpoint.IPAddress);
            var wmiProtocol = endpoint.GetFirstProtocolOfType<DiscoveredWmiContext>();

            // The success result is recorded before the one-shot check, so one-shot jobs get it
            // too even though no inventory runs for them.
            endpoint.AddActivityResult(new ActivityResultBase
            {
                ActivityType = this.GetType(),
                Message = "Hyper-V inventory - Hyper-V feature found.",
                Outcome = DiscoveryOutcome.Successful
            });

            // One-shot jobs stop here, without polling and without adding endpoints.
            if (activityContext.DiscoveryFlags.IsOneShotDiscoveryJob)
            {
                return;
            }

            var invSettings = new HyperVInventorySettings();
            // The as cast yields null for any other result type, which the next check treats the
            // same as no addresses.
            HyperVInventoryResult invResult = this.DoInventoryInstance.DoInventory(
                wmiProtocol.GlobalSettings,
                wmiProtocol.Settings,
                invSettings,
                wmiProtocol.Credentials) as HyperVInventoryResult;

            if (invResult != null && invResult.IpAdresses.Any())
            {
                // Each string goes through IPAddress.Parse, which throws FormatException on text
                // that is not an address; a repeated address in the list leads to a repeated
                // AddNewEndpoint call.
                foreach (var ipAddress in invResult.IpAdresses)
                {
                    activityContext.NewEndPoints.AddNewEndpoint(
                        VimInventory.CreateEndpointFromIpAddress(IPAddress.Parse(ipAddress), endpoint.HopLeftCount));
                }

                endpoint.AddActivityResult(new ActivityResultBase
                {
                    ActivityType = this.GetType(),
                    Message = $"Hyper-V inventory - {invResult.IpAdresses.Count()} new endpoints added.",
                    Outcome = DiscoveryOutcome.Successful
                });
            }
            else
            {
                log.Debug($"Hyper-V inventory - no virtual machines discovered.");
            }

            log.DebugFormat("Hyper-V inventory phase end on {0}.", endpoint.IPAddress);
        }

        /// <summary>
        /// Results of this step are attached to the endpoint itself.
        /// </summary>
        protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
        {
            return endpoint;
        }
    }
}
