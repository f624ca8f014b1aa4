/*
 * Collects the poller type names found for a discovered node as a discovery feature named
 * "NodePollers". Names are added one at a time or in batches, each under a lock on the list
 * itself, and ToString joins them with commas.
 */
using System.Collections.Generic;
using System.Linq;

using ValteMex.Orion.Discovery.Contract.Features;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Features
{
    public class DiscoveredNodePollers : DiscoveredFeatureBase
    {
        /// <summary>
        /// Determines discovered node poller feature
        /// </summary>
        public const string NodePollersFeatureName = "NodePollers";

        /// <summary>
        /// Returns the list itself, so any code that locks on this shares the same lock the add
        /// methods take.
        /// </summary>
        public object PollerTypesSyncRoot { get { return this.PollerTypes; } }

        public List<string> PollerTypes { get; private set; }

        public DiscoveredNodePollers()
        {
            PollerTypes = new List<string>();
        }

        public override string ElementName
        {
            get { return NodePollersFeatureName; }
        }

        public override string ToString()
        {
            // A null or empty list gives an empty string; types "A" and "B" give "A, B".
            if (PollerTypes == null || PollerTypes.Count == 0) return string.Empty;

            return string.Join(", ", PollerTypes.ToArray());
        }

        public void AddPollerType(string pollerType)
        {
            lock (PollerTypesSyncRoot)
            {
                PollerTypes.Add(pollerType);
            }
        }

        public void AddPollerTypes(IEnumerable<string> pollerType)
        {
            lock (PollerTypesSyncRoot)
            {
                PollerTypes.AddRange(pollerType);
            }
        }
    }
}
