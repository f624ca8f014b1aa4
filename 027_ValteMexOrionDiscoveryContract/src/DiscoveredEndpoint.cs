using System.Collections.Generic;

using ValteMex.Orion.Discovery.Contract.Features;
using ValteMex.Orion.Discovery.Contract.Protocols;

namespace ValteMex.Orion.Discovery.Contract
{
    /// <summary>
    /// Exposes the protected backing lists of the base class as settable public properties. These
    /// hand out the live lists without taking SyncRoot. IsDynamic is a plain field, separate from
    /// the DynamicIP slot.
    /// </summary>
    public class DiscoveredEndpoint : DiscoveredEndpointSafe
    {
        public DiscoveredEndpoint(string name) : base(name)
        {}

        /// <summary>
        /// Assigning replaces the list in the "FQDNs" slot. Later GetFQDNs and AddFQDNs calls work
        /// on the new list.
        /// </summary>
        public List<DiscoveredFQDN> FQDNs
        {
            get { return FQDNsItems; }
            set { FQDNsItems = value; }
        }

        /// <summary>
        ///     Gets list of results from discovery activities.
        /// </summary>
        public IList<ActivityResultBase> ActivityResults
        {
            get { return ActivityResultsItems; }
            set { ActivityResultsItems = value; }
        }

        /// <summary>
        ///     Gets list of discovered (not probed) <see cref="DiscoveredFeatureBase" />
        /// </summary>
        public IList<DiscoveredFeatureBase> Features
        {
            get { return FeaturesItems; }
            set { FeaturesItems = value; }
        }

        /// <summary>
        ///     Gets collection of supported protocols.
        /// </summary>
        public IList<DiscoveredProtocolContextBase> Protocols
        {
            get { return ProtocolsItems; }
            set { ProtocolsItems = value; }
        }

        /// <summary>
        ///     The endpoint has no reliable IP address.
        /// </summary>
        public bool IsDynamic { get; set; }
    }
}
