/*
 * Tries each username and password credential, in the order the credential manager returns them,
 * to validate the endpoint over WMI, and records a WMI context with the first that succeeds.
 * Endpoints without an ICMP context are skipped unless ICMP is disabled; no credentials give
 * NoCredentials, and failure of every credential gives NoResponse.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Orion.Discovery.Framework.WMI;
using ValteMex.Orion.Pollers.Framework.WMI;

namespace ValteMex.Discovery.Detection
{
    /// <summary>
    /// Validates the endpoint as a Windows host over WMI with each WMI credential in turn; the
    /// first that succeeds makes it a WMI endpoint. Endpoints that did not answer the ping are left
    /// alone unless ICMP is disabled.
    /// </summary>
    public class WmiDetection : Activity
    {
        protected override void Execute(ActivityContext activityContext, DiscoveredEndpoint endpoint)
        {
            if (!activityContext.DiscoveryFlags.DisableICMP && endpoint.GetFirstProtocolOfType<DiscoveredIcmpContext>() == null)
            {
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.NotApplicable));
                return;
            }

            // Not sorted, unlike the SNMP credentials.
            List<UsernamePasswordCredential> credentials = activityContext.CredentialManager.GetCredentialsOfType<UsernamePasswordCredential>();
            if (credentials.Count == 0)
            {
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.NoCredentials));
                return;
            }

            // Without a configured section the defaults of a new section apply.
            var section = activityContext.ConfigurationManager.GetSection("WmiConfiguration") as WmiConfigurationSection ?? new WmiConfigurationSection();
            var globalSettings = new WmiGlobalSettings
            {
                WmiRetries = section.WmiRetries,
                WmiRetryInterval = section.WmiRetryInerval,
                WmiAutoCorrectRDNSInconsistency = section.WmiAutoCorrectRDNSInconsistency
            };
            // The same global settings and settings serve every credential, since only the
            // credential changes between attempts.
            var settings = new WmiSettings { TargetIP = endpoint.IPAddress };

            foreach (UsernamePasswordCredential credential in credentials)
            {
                // Checked before each credential, so a cancellation stops after at most one more
                // validation.
                if (activityContext.DiscoveryFlags.CancelationInProgress)
                {
                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Canceled));
                    return;
                }

                RaiseActivityProgress(x => x.WMIPacketsSent += 1);
                // A false result moves on to the next credential; exceptions are not caught here
                // and leave Execute.
                if (!WmiHelper.ValidateNode(globalSettings, settings, credential, false))
                {
                    continue;
                }

                // Counted only for the credential that validated.
                RaiseActivityProgress(x => x.WMIPacketsReceived += 1);
                RecognizeLiveEndpoint(endpoint);
                // Stores the successful credential so later steps can reach the host with it.
                endpoint.AddProtocol(new DiscoveredWmiContext { GlobalSettings = globalSettings, Settings = settings, Credentials = credential });
                endpoint.LastReached = DateTime.Now;
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Success, string.Format("credential {0}", credential.Name)));
                return;
            }

            endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.NoResponse));
        }
    }
}
