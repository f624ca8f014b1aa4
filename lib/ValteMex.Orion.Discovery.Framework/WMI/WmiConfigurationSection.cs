using System.Collections.Generic;
using ValteMex.Orion.Discovery.Contract.Configuration;
using ValteMex.Orion.Pollers.Framework.WMI;

namespace ValteMex.Orion.Discovery.Framework.WMI
{
    public class WmiConfigurationSection : DiscoveryConfigurationSection
    {
        private readonly Dictionary<string, DiscoveryConfigurationProperty> properties = new Dictionary<string, DiscoveryConfigurationProperty>
        {
            {"wmiRetries", new DiscoveryConfigurationPropertyOfT<int>("wmiRetries", WmiGlobalSettings.WMI_Retries)},
            {"wmiRetryInterval", new DiscoveryConfigurationPropertyOfT<int>("wmiRetryInterval", WmiGlobalSettings.WMI_Retry_Interval)},
            {"wmiAutoCorrectRDNSInconsistency", new DiscoveryConfigurationPropertyOfT<bool>("wmiAutoCorrectRDNSInconsistency", WmiGlobalSettings.WMI_AutoCorrectRDNSInconsistency)}
        };

        public override string Key
        {
            get { return "WmiConfiguration"; }
        }

        protected override Dictionary<string, DiscoveryConfigurationProperty> Properties
        {
            get { return properties; }
        }

        public int WmiRetries
        {
            get { return (int)this["wmiRetries"]; }
            set { this["wmiRetries"] = value; }
        }

        /// <summary>
        /// Milliseconds between two connection attempts.
        /// </summary>
        public int WmiRetryInerval
        {
            get { return (int)this["wmiRetryInterval"]; }
            set { this["wmiRetryInterval"] = value; }
        }

        public bool WmiAutoCorrectRDNSInconsistency
        {
            get { return (bool)this["wmiAutoCorrectRDNSInconsistency"]; }
            set { this["wmiAutoCorrectRDNSInconsistency"] = value; }
        }
    }
}
