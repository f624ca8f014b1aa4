/*
 * Lists the starting points of a discovery: configured single addresses, read through the property
 * mechanism, and range providers added in code, which DiscoveryProcess enumerates when they yield
 * DiscoveredEndpoint.
 */
using System.Collections.Generic;
using ValteMex.Orion.Discovery.Contract.Configuration;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Discovery.Framework.Model
{
    /// <summary>
    /// The addresses a discovery starts from: single addresses and address ranges.
    /// </summary>
    public class StaticEndpointConfigurationSection : DiscoveryConfigurationSection
    {
        /// <summary>
        /// Maps the endpoints collection to items named endpoint.
        /// </summary>
        private readonly Dictionary<string, DiscoveryConfigurationProperty> properties = new Dictionary<string, DiscoveryConfigurationProperty>
        {
            {"endpoints", new DiscoveryConfigurationPropertyCollectionOfT<StaticEndpointElement>("endpoints", "endpoint")}
        };

        public StaticEndpointConfigurationSection()
        {
            AddressEnumerators = new List<IAddressRangeProvider>();
        }

        public override string Key
        {
            // Must match the name DiscoveryProcess asks for.
            get { return "StaticEndpointConfiguration"; }
        }

        protected override Dictionary<string, DiscoveryConfigurationProperty> Properties
        {
            get { return properties; }
        }

        public List<StaticEndpointElement> Endpoints
        {
            // The cast requires the collection property's value to be a List.
            get { return (List<StaticEndpointElement>)this["endpoints"]; }
        }

        /// <summary>
        /// Not one of the Properties, so it is filled only in code.
        /// </summary>
        public List<IAddressRangeProvider> AddressEnumerators { get; private set; }
    }
}
