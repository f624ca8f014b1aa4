namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ValteMex.Orion.Core.Models.Interfaces;
    using ValteMex.Orion.Core.Strings;

    /// <summary>
    /// Priority list helper for list of discovered technologies agents that should be presented only once 
    /// per discovered node (according to comparer defined in each of these technologies)
    /// </summary>
    public class TechnologyPreferenceHelper
    {
        /// <summary>
        /// Maps a type's full name to its priority; a lower number means the protocol is preferred.
        /// </summary>
        private Dictionary<string, int> protocols;

        public TechnologyPreferenceHelper(List<Type> protocolTypes)
        {
            {
                if (protocolTypes == null)
                {
                    throw new ArgumentNullException("protocolTypes");
                }

                this.protocols = new Dictionary<string, int>();
                int i = 0;
                // Priority follows the position in the list, starting at 0. A type listed twice
                // makes Dictionary.Add throw.
                protocolTypes.ForEach(t => AddProtocol(t, i++));
            }
        }

        private void AddProtocol(Type t, int priority)
        {
            // Every type must implement IDiscoveredProtocol, or construction fails.
            if (!typeof(IDiscoveredProtocol).IsAssignableFrom(t))
            {
                throw new InvalidOperationException(string.Format("Type {0} is not derived from {1}", t, typeof(IDiscoveredProtocol)));
            }

            this.protocols.Add(t.FullName, priority);
        }

        /// <summary>
        /// Orders the given list according to the order the protocols were added in the helper
        /// </summary>
        /// <param name="protocolsToOrder">list to order</param>
        /// <returns>ordered list</returns>
        public List<IDiscoveredProtocol> OrderProtocols(IEnumerable<IDiscoveredProtocol> protocolsToOrder)
        {
            var sortedProtocols = new SortedDictionary<int, IDiscoveredProtocol>();
            var notSortedProtocols = new List<IDiscoveredProtocol>();
            // Types are matched by exact full name, so a subclass of a registered type counts as
            // unregistered.
            protocolsToOrder.ToList().ForEach(
                p =>
                {
                    var protocolFullName = p.GetType().FullName;
                    if (!this.protocols.ContainsKey(protocolFullName))
                    {
                        notSortedProtocols.Add(p);
                        return;
                    }

                    // Two instances of the same registered type share one key, so
                    // SortedDictionary.Add throws on the second.
                    sortedProtocols.Add(this.protocols[protocolFullName], p);
                });
            var result = sortedProtocols.Values.ToList();
            // Unregistered protocols come after all registered ones and keep their input order.
            result.AddRange(notSortedProtocols);
            return result;
        }
    }
}
