/*
 * Builds eight discovered endpoints and runs them through the duplicate detectors that the core
 * discovery plugin provides, with no merge handlers. The expected result keeps the first endpoint
 * of each duplicate group, in input order. Endpoints count as duplicates when they share an IP, an
 * SNMP system name compared without case, the same set of WMI MAC addresses in any order, or a DNS
 * name compared without case. Endpoints whose system names differ stay apart.
 */
using System.Linq;
using System.Net;
using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Framework.Deduplication;
using Xunit;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Tests
{
    public class DeduplicationTests
    {
        [Fact]
        public void EndpointsAreDuplicatesBySameIpMacListSysNameOrDnsNamesButNotByDifferentSysNames()
        {
            var first = Endpoint("127.0.0.1", "agent");
            var sameIp = Endpoint("127.0.0.1", null);
            var sameSysName = Endpoint("127.0.0.2", "AGENT");
            var otherSysName = Endpoint("127.0.0.3", "other");
            var wmi = Endpoint("127.0.0.4", null);
            wmi.AddFeature(new DiscoveredWmiMacAddresses(new[] { "0A", "0B" }));
            var sameWmiMacs = Endpoint("127.0.0.5", null);
            sameWmiMacs.AddFeature(new DiscoveredWmiMacAddresses(new[] { "0B", "0A" }));
            var named = Endpoint("127.0.0.6", null);
            named.AddFQDNs(new DiscoveredFQDN { FQDN = "host.example.test" });
            var sameName = Endpoint("127.0.0.7", null);
            sameName.AddFQDNs(new DiscoveredFQDN { FQDN = "HOST.example.test" });

            var plugin = new CoreDiscoveryPlugin();
            // The plugin is cast to IDuplicateDetectorProvider to obtain its detectors, and the
            // empty merge array means the later duplicates are dropped from the result rather than
            // merged into the first.
            var manager = new DiscoveryProcessResultManager(((IDuplicateDetectorProvider)plugin).CreateDetectors(), new IDuplicateMerge[0]);

            var result = manager.RemoveDuplicates(new[] { first, sameIp, sameSysName, otherSysName, wmi, sameWmiMacs, named, sameName });

            Assert.Equal(new[] { first, otherSysName, wmi, named }, result);
        }

        /// <summary>
        /// Creates an endpoint keyed by its IP. A non-null sysName attaches SNMP node details so
        /// the system name detector has a value to compare, while a null one leaves the endpoint
        /// with only its IP.
        /// </summary>
        private static DiscoveredEndpoint Endpoint(string ip, string sysName)
        {
            var endpoint = new DiscoveredEndpoint(ip) { IPAddress = IPAddress.Parse(ip) };
            if (sysName != null)
            {
                endpoint.AddFeature(new DiscoveredSnmpNodeDetails(new DiscoveredNode { SysName = sysName }));
            }
            return endpoint;
        }
    }
}
