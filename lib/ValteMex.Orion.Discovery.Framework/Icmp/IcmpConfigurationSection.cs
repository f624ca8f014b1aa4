/*
 * Holds the ping timeout for a discovery under the key IcmpDetection looks up; without a
 * configured value the property falls back to IcmpGlobalSettings.DefaultIcmpTimeout.
 */
using System.Collections.Generic;
using ValteMex.Orion.Discovery.Contract.Configuration;
using ValteMex.Orion.Pollers.Framework.ICMP;

namespace ValteMex.Orion.Discovery.Framework.Icmp
{
    public class IcmpConfigurationSection : DiscoveryConfigurationSection
    {
        private readonly Dictionary<string, DiscoveryConfigurationProperty> properties = new Dictionary<string, DiscoveryConfigurationProperty>
        {
            {"requestTimeout", new DiscoveryConfigurationPropertyOfT<int>("requestTimeout", IcmpGlobalSettings.DefaultIcmpTimeout)}
        };

        public override string Key
        {
            // Must match the name IcmpDetection passes to GetSection, or the section is never
            // found.
            get { return "IcmpConfiguration"; }
        }

        protected override Dictionary<string, DiscoveryConfigurationProperty> Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// Milliseconds to wait for an echo reply.
        /// </summary>
        public int RequestTimeout
        {
            // Unboxes the stored value, so whatever is stored under requestTimeout must be an int.
            get { return (int)this["requestTimeout"]; }
            set { this["requestTimeout"] = value; }
        }
    }
}
