/*
 * Decides whether a discovered endpoint gets a DiscoveredHyperVFeatureModel, and records an
 * activity result explaining the outcome. Execute reads the job description from the context's
 * configuration manager and passes it, with a new HyperVPollerGeneric, to InternalExecute, which
 * accepts any HyperVPollerBase. InternalExecute handles three cases in order. An endpoint with an
 * SNMP context whose job prefers SNMP is skipped. An endpoint without a WMI context fails.
 * Otherwise the poller's IsHyperVSupported answer decides success or failure. The feature added
 * here is the one HyperVInventory.ShouldExecute checks for.
 */
using System;
using ValteMex.Logging;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Features;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.VIM.Contract.Model;
using ValteMex.VIM.Pollers.HyperV.WMI;

namespace ValteMex.VIM.DiscoveryPlugin.Activities
{
    public class HyperVDetection : Activity
    {
        private static readonly Log Log = new Log();

        /// <summary>
        /// Only activityContext is checked here; endpoint, cfg and the poller are checked in
        /// InternalExecute.
        /// </summary>
        protected override void Execute(ActivityContext activityContext, DiscoveredEndpoint endpoint)
        {
            if (activityContext == null)
            {
                throw new ArgumentNullException(nameof(activityContext));
            }

            var cfg = activityContext.ConfigurationManager.GetJobDescription<HyperVDiscoveryPluginJobDescription>();
            HyperVPollerGeneric hyperVPoller = new HyperVPollerGeneric();
            this.InternalExecute(cfg, endpoint, hyperVPoller);
        }

        /// <summary>
        /// All three arguments must be non-null, or ArgumentNullException is thrown before anything
        /// is logged or recorded.
        /// </summary>
        internal void InternalExecute(HyperVDiscoveryPluginJobDescription cfg, DiscoveredEndpoint endpoint, HyperVPollerBase hyperVPoller)
        {
            if (endpoint == null)
            {
                throw new ArgumentNullException(nameof(endpoint));
            }

            if (cfg == null)
            {
                throw new ArgumentNullException(nameof(cfg));
            }

            if (hyperVPoller == null)
            {
                throw new ArgumentNullException(nameof(hyperVPoller));
            }

            Log.Debug("Hyper-V detection phase start.");

            // an SNMP capable node with SNMP as preferred polling method is not checked for Hyper-V
            if (endpoint.GetFirstProtocolOfType<DiscoveredSnmpContext>() != null
                && cfg.PreferredPollingMethod == PreferredPollingMethod.SNMP)
            {
                // Both conditions must hold to skip; an endpoint with an SNMP context but another
                // preferred polling method still goes on to the WMI check. The early return means
                // the end-of-phase debug line is not written.
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Skipped, "Node supports SNMP - WMI capability is ignored and Hyper-V cannot be polled."));
                Log.Debug("Node is SNMP capable and will be imported like SNMP.");
                return;
            }

            // Only the first WMI context is used; its GlobalSettings, Settings and Credentials are
            // what the poller receives.
            var wmiProtocol = endpoint.GetFirstProtocolOfType<DiscoveredWmiContext>();
            if (wmiProtocol != null)
            {
                if (hyperVPoller.IsHyperVSupported(wmiProtocol.GlobalSettings, wmiProtocol.Settings, wmiProtocol.Credentials))
                {
                    // An existing feature is reused instead of adding another, so running
                    // detection twice on one endpoint still leaves a single
                    // DiscoveredHyperVFeatureModel.
                    var hyperVFeature = endpoint.GetFirstFeatureOfType<DiscoveredHyperVFeatureModel>();
                    if (hyperVFeature == null)
                    {
                        hyperVFeature = new DiscoveredHyperVFeatureModel();
                        endpoint.Features.Add(hyperVFeature);
                    }

                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Successful));
                }
                else
                {
                    // A WMI-capable endpoint where the poller answers false gets a Failure result
                    // and no feature is added.
                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Failure, "Hyper-V server feature not detected."));
                }
            }
            else
            {
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Failure, "Node is not WMI capable."));
            }

            Log.Debug("Hyper-V detection phase end.");
        }
    }
}
