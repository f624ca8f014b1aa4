using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Discovery.Framework.Model
{
    /// <summary>
    /// Collects the endpoints that inventory steps find beyond the configured scope, for the next
    /// hop of the discovery.
    /// </summary>
    public class NewEndpointsStorage : INewEndPointsStorage
    {
        private readonly List<IEnumerable<DiscoveredEndpoint>> sources = new List<IEnumerable<DiscoveredEndpoint>>();

        public void AddNewEndpoint(DiscoveredEndpoint newEndpoint)
        {
            AddEndPointEnumerator(new[] { newEndpoint });
        }

        public void AddEndPointEnumerator(IEnumerable<DiscoveredEndpoint> endpointSource)
        {
            lock (sources)
                sources.Add(endpointSource);
        }

        /// <summary>
        /// Returns everything added so far and empties the storage.
        /// </summary>
        public List<DiscoveredEndpoint> TakeEndpoints()
        {
            lock (sources)
            {
                List<DiscoveredEndpoint> endpoints = sources.SelectMany(s => s).ToList();
                sources.Clear();
                return endpoints;
            }
        }
    }
}
