/*
 * Pings the endpoint once with the configured or default timeout and records the outcome on the
 * endpoint. A reply adds the ICMP context that SNMP and WMI detection require before they probe,
 * unless ICMP is disabled.
 */
using System;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Orion.Discovery.Framework.Icmp;
using ValteMex.Orion.Pollers.Framework.ICMP;

namespace ValteMex.Discovery.Detection
{
    /// <summary>
    /// Pings the endpoint; an echo reply makes it an ICMP endpoint.
    /// </summary>
    public class IcmpDetection : Activity
    {
        protected override void Execute(ActivityContext activityContext, DiscoveredEndpoint endpoint)
        {
            // Disabled ICMP adds no ICMP context, and SNMP and WMI detection then probe every
            // endpoint instead of only those that replied.
            if (activityContext.DiscoveryFlags.DisableICMP)
            {
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Disabled));
                return;
            }

            var globalSettings = new IcmpGlobalSettings();
            var section = activityContext.ConfigurationManager.GetSection("IcmpConfiguration") as IcmpConfigurationSection;
            if (section != null)
            {
                globalSettings.Timeout = section.RequestTimeout;
            }

            // Counted before the echo, so it includes pings that get no reply.
            RaiseActivityProgress(x => x.ICMPPacketsSent += 1);
            try
            {
                // Only IcmpResponseException counts as no reply; any other exception leaves
                // Execute.
                long responseTime = IcmpHelper.Echo(globalSettings, endpoint.IPAddress);
                RecognizeLiveEndpoint(endpoint);
                endpoint.AddProtocol(new DiscoveredIcmpContext());
                endpoint.LastReached = DateTime.Now;
                // Example message: a 12 ms reply gives Echo reply in 12 ms.
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Success, string.Format("Echo reply in {0} ms", responseTime)));
            }
            catch (IcmpResponseException ex)
            {
                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.NotReachable, ex.Message));
            }
        }
    }
}
