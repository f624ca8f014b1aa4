/*
 * Holds one configured address as text under the ipAddress property.
 */
using System.Collections.Generic;
using ValteMex.Orion.Discovery.Contract.Configuration;

namespace ValteMex.Orion.Discovery.Framework.Model
{
    /// <summary>
    /// One address the discovery probes.
    /// </summary>
    public class StaticEndpointElement : DiscoveryConfigurationElement
    {
        private readonly Dictionary<string, DiscoveryConfigurationProperty> properties = new Dictionary<string, DiscoveryConfigurationProperty>
        {
            {"ipAddress", new DiscoveryConfigurationPropertyOfT<string>("ipAddress")}
        };

        protected override Dictionary<string, DiscoveryConfigurationProperty> Properties
        {
            get { return properties; }
        }

        public string IPAddress
        {
            // DiscoveryProcess parses this with IPAddress.TryParse and skips the element, with a
            // warning, when parsing fails.
            get { return (string)this["ipAddress"]; }
            set { this["ipAddress"] = value; }
        }
    }
}
