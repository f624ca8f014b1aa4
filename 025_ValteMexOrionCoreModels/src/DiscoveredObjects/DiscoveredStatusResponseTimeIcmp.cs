/*
 * A node feature for ICMP-based status and response-time polling. It lists two native poller
 * types, returns an empty icon and sets its display order to 1 instead of the base value of 100.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Namespace = "http://schemas.vendor.example/2008/Orion", Name = "DCSRICMP")]
    public class DiscoveredStatusResponseTimeIcmp : DiscoveredNodeFeature
    {
        /// <summary>
        /// Static, so PollerTypes returns the same array instance to every caller.
        /// </summary>
        private static readonly string[] _pollerTypes = { "N.Status.ICMP.Native", "N.ResponseTime.ICMP.Native" };
        public override string[] PollerTypes
        {
            get { return _pollerTypes; }
        }

        public override string TechnologyPollingID
        {
            get
            {
                return "Core.Node.StatusResponseTime.Icmp";
            }
        }

        public override string DisplayName
        {
            get { return Strings.Resources.LIBCODE_ET0_02; }
        }

        public override string Icon
        { 
            get { return string.Empty; } 
        }
        public override int DisplayOrder
        {
            get { return 1;  }
        }
    }
}
