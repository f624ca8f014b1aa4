using System.Collections.Generic;
using ValteMex.Orion.Discovery.Contract;

namespace ValteMex.Orion.Discovery.Framework.Interfaces
{
    public interface IDiscoveryProcessResultManager
    {
        /// <summary>
        /// Returns the endpoints without duplicates; a duplicate is merged into the endpoint it
        /// duplicates, which comes earlier in the list.
        /// </summary>
        List<DiscoveredEndpoint> RemoveDuplicates(IEnumerable<DiscoveredEndpoint> endpoints);
    }
}
