/*
 * A node feature for SNMP-based status and response-time polling. It names two native SNMP poller
 * types and an empty icon, and it keeps the inherited display order of 100.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Namespace = "http://schemas.vendor.example/2008/Orion", Name = "DCSRSNMP")]
    public class DiscoveredStatusResponseTimeSnmp : DiscoveredNodeFeature
    {
        /// <summary>
        /// One shared static array; PollerTypes hands out this same instance each time.
        /// </summary>
        private static readonly string[] _pollerTypes = { "N.Status.SNMP.Native", "N.ResponseTime.SNMP.Native" };

        public override string[] PollerTypes
        {
            get
            {
                return _pollerTypes;
            }
        }

        public override string DisplayName
        {
            get { return Strings.Resources.LIBCODE_ET0_03; }
        }

        public override string TechnologyPollingID
        {
            get
            {
                return "Core.Node.StatusResponseTime.Snmp";
            }
        }

        public override string Icon
        {
            get { return string.Empty; }
        }

    }
}
