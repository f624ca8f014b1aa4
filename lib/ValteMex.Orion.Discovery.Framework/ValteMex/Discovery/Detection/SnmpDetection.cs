/*
 * Tries SNMP credentials, ordered by their Order, each with one or two protocol versions, until
 * one request for sysObjectID answers. The first answer records an SNMP context holding the global
 * settings, the settings of that attempt and the credential, and stops; if every attempt fails the
 * outcome is NoResponse. Example: communities A (order 1) and B (order 2) with SNMP2c preferred
 * are tried as A/SNMP2c, A/SNMP1, B/SNMP2c, B/SNMP1; an SNMPv3 user is tried with SNMP3 only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Orion.Discovery.Framework.Snmp;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Discovery.Detection
{
    /// <summary>
    /// Asks the endpoint for its sysObjectID with each SNMP credential in turn; the first answer
    /// makes it an SNMP endpoint with that credential and version. Endpoints that did not answer
    /// the ping are left alone unless ICMP is disabled.
    /// </summary>
    public class SnmpDetection : Activity
    {
        private static readonly Log log = new Log();
        private const string SysObjectIdOid = "1.3.6.1.2.1.1.2.0";

        protected override void Execute(ActivityContext activityContext, DiscoveredEndpoint endpoint)
        {
            // Skips endpoints without an ICMP context, which requires the ping detection to have
            // run earlier for this endpoint.
            if (!activityContext.DiscoveryFlags.DisableICMP && endpoint.GetFirstProtocolOfType<DiscoveredIcmpContext>() == null)
            {
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.NotApplicable));
                return;
            }

            List<SnmpCredentials> credentials = activityContext.CredentialManager.GetCredentialsOfType<SnmpCredentials>().OrderBy(c => c.Order).ToList();
            if (credentials.Count == 0)
            {
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.NoCredentials));
                return;
            }

            // Without a configured section the defaults of a new section apply.
            var section = activityContext.ConfigurationManager.GetSection("SnmpConfiguration") as SnmpConfigurationSection ?? new SnmpConfigurationSection();
            // One global settings object serves every attempt and is stored in the context on
            // success.
            var globalSettings = new SnmpGlobalSettings
            {
                RequestTimeout = section.RequestTimeout,
                RequestRetries = section.RequestRetries,
                MaxReplies = section.MaxReplies,
                VulnerabilityCheckDisabled = section.VulnerabilityCheckDisabled
            };

            foreach (SnmpCredentials credential in credentials)
            {
                foreach (SNMPVersion version in GetVersions(credential, section.PreferredSnmpVersion))
                {
                    // Checked before each attempt, so a cancellation ends the endpoint after at
                    // most one more request.
                    if (activityContext.DiscoveryFlags.CancelationInProgress)
                    {
                        endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Canceled));
                        return;
                    }

                    // A new settings object per attempt records the version that answered.
                    var settings = new SnmpSettings { TargetIP = endpoint.IPAddress, AgentPort = section.AgentPort, ProtocolVersion = version };
                    RaiseActivityProgress(x => x.SNMPPacketsSent += 1);
                    try
                    {
                        // The answer's value is not used; any exception means no answer with this
                        // credential and version, and the loop moves on.
                        SnmpHelper.GetOid(SysObjectIdOid, globalSettings, settings, credential);
                    }
                    catch (Exception ex)
                    {
                        log.DebugFormat("No {0} answer from {1} with credential {2}: {3}", version, endpoint.IPAddress, credential.Name, ex.Message);
                        continue;
                    }

                    // Counted only for the attempt that answered.
                    RaiseActivityProgress(x => x.SNMPPacketsReceived += 1);
                    RecognizeLiveEndpoint(endpoint);
                    endpoint.AddProtocol(new DiscoveredSnmpContext { GlobalSettings = globalSettings, Settings = settings, Credentials = credential });
                    endpoint.LastReached = DateTime.Now;
                    endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Success, string.Format("{0}, credential {1}", version, credential.Name)));
                    return;
                }
            }

            endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.NoResponse));
        }

        /// <summary>
        /// SNMPv3 users are tried with SNMPv3; communities with the preferred version first, then
        /// with the other one of SNMPv1 and SNMPv2c.
        /// </summary>
        private static IEnumerable<SNMPVersion> GetVersions(SnmpCredentials credential, SNMPVersion preferredVersion)
        {
            if (credential is SnmpCredentialsV3)
            {
                return new[] { SNMPVersion.SNMP3 };
            }

            // Communities get both SNMPv1 and SNMPv2c, the preferred one first; only SNMP1 as
            // preference puts SNMP1 first.
            return preferredVersion == SNMPVersion.SNMP1
                ? new[] { SNMPVersion.SNMP1, SNMPVersion.SNMP2c }
                : new[] { SNMPVersion.SNMP2c, SNMPVersion.SNMP1 };
        }
    }
}
