/*
 * Feeds a discovery run of two endpoints through ResultParser with a preference of SNMP, then WMI,
 * then ICMP, and checks the plugin result it builds. The first endpoint carries ICMP and SNMP
 * contexts, node pollers of three technologies, two volumes and MAC addresses that repeat in a
 * different case. The second endpoint answers ICMP only. The assertions show how the chosen
 * protocol filters pollers and credentials, how node IDs are numbered, and which volumes and MAC
 * addresses are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.Orion.Core.DiscoveryPlugin;
using ValteMex.Orion.Core.DiscoveryPlugin.Devices;
using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Protocols;
using Xunit;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Tests
{
    public class ResultParserTests
    {
        [Fact]
        public void EachLiveEndpointBecomesOneNodeOfThePreferredProtocolWithItsVolumesPollersAndMacs()
        {
            var snmpEndpoint = new DiscoveredEndpoint("127.0.0.1") { IPAddress = IPAddress.Parse("127.0.0.1") };
            snmpEndpoint.AddProtocol(new DiscoveredIcmpContext());
            snmpEndpoint.AddProtocol(new DiscoveredSnmpContext { Credentials = new SnmpCredentialsV2 { ID = 7, Community = "public" } });
            snmpEndpoint.AddFeature(new DiscoveredSnmpNodeDetails(new DiscoveredNode { SubType = DiscoveredNodeSubType.SNMP, SysName = "agent" }));
            var pollers = new DiscoveredNodePollers();
            // The WMI details poller is expected to be dropped because this node resolves to SNMP,
            // while the ICMP and SNMP pollers stay.
            pollers.AddPollerTypes(new[] { "N.Status.ICMP.Native", "N.Details.SNMP.Generic", "N.Cpu.SNMP.HrProcessorLoad", "N.Details.WMI.Vista" });
            snmpEndpoint.AddFeature(pollers);
            // Of these two volumes, the one with an empty description is expected to be left out
            // of the result.
            snmpEndpoint.AddFeature(new DiscoveredSnmpVolumes
            {
                Volumes = new List<DiscoveredVolume> { new DiscoveredVolume { VolumeIndex = 1, VolumeDescription = "/" }, new DiscoveredVolume { VolumeIndex = 2, VolumeDescription = "" } },
                PollerTypes = new List<string> { "V.Details.SNMP.Generic" }
            });
            // The first two addresses differ only in case and are expected to collapse into a
            // single upper-case entry.
            snmpEndpoint.AddFeature(new DiscoveredSnmpMacAddresses(new[] { "00AABBCCDD01", "00aabbccdd01", "00AABBCCDD02" }));

            var icmpEndpoint = new DiscoveredEndpoint("127.0.0.2") { IPAddress = IPAddress.Parse("127.0.0.2") };
            icmpEndpoint.AddProtocol(new DiscoveredIcmpContext());
            icmpEndpoint.AddFeature(new DiscoveredIcmpNodeDetails { Node = new DiscoveredNode { SubType = DiscoveredNodeSubType.ICMP } });
            var icmpPollers = new DiscoveredNodePollers();
            // On the ICMP-only node the SNMP details poller is dropped, leaving just the ICMP
            // status poller.
            icmpPollers.AddPollerTypes(new[] { "N.Status.ICMP.Native", "N.Details.SNMP.Generic" });
            icmpEndpoint.AddFeature(icmpPollers);

            var run = new DiscoveryRun();
            run.Endpoints.Add(snmpEndpoint);
            run.Endpoints.Add(icmpEndpoint);
            // The order of this list sets the preference: the first listed context type that an
            // endpoint has is the one its node uses.
            var preference = new TechnologyPreferenceHelper(new List<Type> { typeof(DiscoveredSnmpContext), typeof(DiscoveredWmiContext), typeof(DiscoveredIcmpContext) });

            // The last argument is the profile ID, which every poller in the result carries.
            var result = (CoreDiscoveryPluginResult)new ResultParser().ParseResultFromDiscoveryRun(run, preference, 3);

            // Nodes get IDs 1 and 2 in run order. The credential ID 7 comes from the SNMP context,
            // and the ICMP node has no credential, so its part of the string is empty.
            Assert.Equal(new[] { "127.0.0.1 SNMP 1 7", "127.0.0.2 ICMP 2 " }, result.DiscoveredNodes.Select(n => string.Format("{0} {1} {2} {3}", n.IP, n.SubType, n.NodeID, n.CredentialId)));
            DiscoveredVolume volume = Assert.Single(result.DiscoveredVolumes);
            Assert.Equal(1, volume.DiscoveredNodeID);
            // Volume pollers come before node pollers, and node pollers keep the order in which
            // they were added to the endpoint.
            Assert.Equal(new[] { "V:1 V.Details.SNMP.Generic", "N:1 N.Status.ICMP.Native", "N:1 N.Details.SNMP.Generic", "N:1 N.Cpu.SNMP.HrProcessorLoad", "N:2 N.Status.ICMP.Native" },
                result.DiscoveredPollers.Select(p => string.Format("{0}:{1} {2}", p.NetObjectType, p.NetObjectID, p.PollerType)));
            Assert.True(result.DiscoveredPollers.All(p => p.ProfileID == 3));
            Assert.Equal(new[] { "00AABBCCDD01", "00AABBCCDD02" }, result.DiscoveredMACAddresses.Select(m => m.MACAddress));
        }
    }
}
