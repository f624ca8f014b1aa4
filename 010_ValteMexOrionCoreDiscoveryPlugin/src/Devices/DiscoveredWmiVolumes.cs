/*
 * Feature that carries the volumes found over WMI for an endpoint, together with their poller
 * types, and renders a short summary through ToString.
 */
using System.Collections.Generic;

using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Discovery.Contract.Features;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Devices
{
    public class DiscoveredWmiVolumes : DiscoveredFeatureBase
    {
        public const string FeatureName = "WmiVolumes";

        public List<DiscoveredVolume> Volumes { get; set; }

        public List<string> PollerTypes { get; set; }

        public DiscoveredWmiVolumes()
        {
            // Only Volumes starts as an empty list; PollerTypes stays null until assigned, which
            // ToString tolerates.
            Volumes = new List<DiscoveredVolume>();
        }

        public override string ElementName
        {
            get { return FeatureName; }
        }

        public override string ToString()
        {
            var volumeCount = 0;
            if (Volumes != null && Volumes.Count > 0)
            {
                volumeCount = Volumes.Count;
            }

            var pollersList = string.Empty;
            if (PollerTypes != null && PollerTypes.Count > 0)
            {
                pollersList = string.Join(", ", PollerTypes.ToArray());
            }

            // For 2 volumes and pollers A and B this gives "Count: 2 Pollers: A, B"; null or empty
            // parts show as 0 and an empty string.
            return string.Format("Count: {0} Pollers: {1}", volumeCount, pollersList);
        }
    }
}
