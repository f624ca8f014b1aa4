/*
 * Holds the SNMP settings that SnmpDetection copies into its per-endpoint poller settings, each
 * with a default: the SnmpGlobalSettings constants, port 161, which is the standard SNMP agent
 * port, and SNMP2c as the preferred version. SnmpDetection finds it by Key and uses a new instance
 * when none is configured, so these defaults apply then. Every getter unboxes the stored value, so
 * each property must hold the type it was declared with.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Discovery.Contract.Configuration;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Discovery.Framework.Snmp
{
    public class SnmpConfigurationSection : DiscoveryConfigurationSection
    {
        private readonly Dictionary<string, DiscoveryConfigurationProperty> properties = new Dictionary<string, DiscoveryConfigurationProperty>
        {
            {"requestRetries", new DiscoveryConfigurationPropertyOfT<int>("requestRetries", SnmpGlobalSettings.SNMP_RETRIES)},
            {"requestTimeout", new DiscoveryConfigurationPropertyOfT<int>("requestTimeout", SnmpGlobalSettings.SNMP_TIMEOUT)},
            {"maxReplies", new DiscoveryConfigurationPropertyOfT<int>("maxReplies", SnmpGlobalSettings.SNMP_MAX_REPLIES)},
            {"agentPort", new DiscoveryConfigurationPropertyOfT<int>("agentPort", 161)},
            {"preferredSnmpVersion", new DiscoveryConfigurationPropertyOfT<SNMPVersion>("preferredSnmpVersion", SNMPVersion.SNMP2c)},
            {"vulnerabilityCheckDisabled", new DiscoveryConfigurationPropertyOfT<bool>("vulnerabilityCheckDisabled")}
        };

        public override string Key
        {
            // Must match the name SnmpDetection passes to GetSection.
            get { return "SnmpConfiguration"; }
        }

        protected override Dictionary<string, DiscoveryConfigurationProperty> Properties
        {
            get { return properties; }
        }

        public int RequestRetries
        {
            // Copied with timeout, max replies and vulnerability check into one SnmpGlobalSettings
            // per detected endpoint.
            get { return (int)this["requestRetries"]; }
            set { this["requestRetries"] = value; }
        }

        /// <summary>
        /// Milliseconds to wait for a response.
        /// </summary>
        public int RequestTimeout
        {
            get { return (int)this["requestTimeout"]; }
            set { this["requestTimeout"] = value; }
        }

        public int MaxReplies
        {
            get { return (int)this["maxReplies"]; }
            set { this["maxReplies"] = value; }
        }

        public int AgentPort
        {
            // Goes into the SnmpSettings of each attempt rather than into the global settings.
            get { return (int)this["agentPort"]; }
            set { this["agentPort"] = value; }
        }

        /// <summary>
        /// The version a community is tried with first (SNMP2c or SNMP1).
        /// </summary>
        public SNMPVersion PreferredSnmpVersion
        {
            // SnmpDetection puts SNMP1 first only when this is SNMP1; any other value, SNMP3
            // included, tries SNMP2c first.
            get { return (SNMPVersion)this["preferredSnmpVersion"]; }
            set { this["preferredSnmpVersion"] = value; }
        }

        public bool VulnerabilityCheckDisabled
        {
            get { return (bool)this["vulnerabilityCheckDisabled"]; }
            set { this["vulnerabilityCheckDisabled"] = value; }
        }
    }
}
