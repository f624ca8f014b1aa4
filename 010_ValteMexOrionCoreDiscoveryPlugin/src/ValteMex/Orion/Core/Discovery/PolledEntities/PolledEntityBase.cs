using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models.DiscoveredObjects;

namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    /// <summary>
    /// A monitored entity (status, CPU, volumes, topology...) and the poller types that poll it,
    /// matched by the regular expression of the subclass.
    /// </summary>
    public abstract class PolledEntityBase
    {
        protected abstract string PollerTypeIdentifier { get; }

        public bool IsPolledBy(string pollerType)
        {
            return !string.IsNullOrEmpty(pollerType) && Regex.IsMatch(pollerType, PollerTypeIdentifier, RegexOptions.IgnoreCase);
        }

        public bool IsPolledBy(DiscoveredPoller poller)
        {
            return poller != null && IsPolledBy(poller.PollerType);
        }

        /// <summary>
        /// True when one of the enabled pollers of a net object polls the entity.
        /// </summary>
        public bool IsPolledBy(Common.Models.Pollers pollers)
        {
            return pollers.Any(p => p.Enabled && IsPolledBy(p.PollerType));
        }

        public IEnumerable<DiscoveredPoller> GetEntityPollers(IEnumerable<DiscoveredPoller> pollers)
        {
            return pollers.Where(IsPolledBy).ToList();
        }
    }
}
