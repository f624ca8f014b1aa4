/*
 * Discovery feature that holds volumes found over SNMP and the names of their poller types. Both
 * lists start out empty, so callers can add to them straight away. ElementName reports the fixed
 * feature name.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Discovery.Contract.Features;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Devices
{
    public class DiscoveredSnmpVolumes : DiscoveredFeatureBase
    {
        public const string SnmpVolumesFeatureName = "SnmpVolumes";

        public List<DiscoveredVolume> Volumes { get; set; }
        public List<string> PollerTypes { get; set; }

        public DiscoveredSnmpVolumes()
        {
            Volumes = new List<DiscoveredVolume>();
            PollerTypes = new List<string>();
        }

        public override string ElementName
        {
            get
            {
                return SnmpVolumesFeatureName;
            }
        }

        /// <summary>
        /// Null or empty lists print as a count of 0 and no pollers; e.g. three volumes and two
        /// pollers give "Count: 3 Pollers: A, B".
        /// </summary>
        public override string ToString()
        {
            var c = 0;
            if (Volumes != null && Volumes.Count > 0)
                c = Volumes.Count;
            var poll = string.Empty;
            if (PollerTypes != null && PollerTypes.Count > 0)
            {
                poll = string.Join(", ", PollerTypes.ToArray());
            }
            return string.Format("Count: {0} Pollers: {1}", c, poll);
        }
    }
}
