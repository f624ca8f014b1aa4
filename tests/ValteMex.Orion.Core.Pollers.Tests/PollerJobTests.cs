/*
 * Runs the collector's pollers and inventories against an SNMP agent and a WMI source, then checks
 * the values they report. Each test names the poller by its type string. Collector.Snmp() and
 * Collector.Wmi() return an object that polls by that string, with optional settings, and runs
 * inventories. The same object exposes the globals, node and credential that a poller's DoPoll
 * takes directly. Several expected values line up across tests, such as the vendor OID passed back
 * into the inventory settings and the "Physical memory" volume found by its description. The last
 * tests round-trip result types through a DataContractSerializer declared for their base type.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using ValteMex.Common.Snmp;
using ValteMex.Orion.Core.Pollers;
using ValteMex.Orion.Core.Pollers.Cpu;
using ValteMex.Orion.Core.Pollers.Cpu.SNMP;
using ValteMex.Orion.Core.Pollers.Memory;
using ValteMex.Orion.Core.Pollers.Memory.SNMP;
using ValteMex.Orion.Core.Pollers.Node.IPAddresses;
using ValteMex.Orion.Core.Pollers.Node.IPAddresses.Settings;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Results;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Settings;
using ValteMex.Orion.Core.Pollers.Node.Results;
using ValteMex.Orion.Core.Pollers.Node.Settings;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Core.Pollers.Topology.Settings;
using ValteMex.Orion.Core.Pollers.Volumes;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Orion.Core.Pollers.Volumes.WMI;
using ValteMex.Orion.Pollers.Framework;
using Xunit;

namespace ValteMex.Orion.Pollers.Tests
{
    /// <summary>
    /// One poll per job of the collector; SNMP values come from the project's snmpd.conf, WMI values from the stand-in's
    /// wmi-host.xml.
    /// </summary>
    [Collection("snmpd")]
    public class PollerJobTests
    {
        /// <summary>
        /// Shared by the ICMP and SNMP status tests; the settings ask for both status and response
        /// time and turn on reverse DNS, which is what lets the ICMP test check the DNS name too.
        /// </summary>
        private static NodeResponseTimePollerSettings StatusSettings()
        {
            return new NodeResponseTimePollerSettings
            {
                PreferredIPAddressType = 4,
                NodeStatusIsUp = true,
                PolledData = PolledDataFlags.Status | PolledDataFlags.ResponseTime,
                PollingSettings = new NodeResponseTimePollingSettings { FastPollIntervalInSeconds = 120, FastPollSleepIntervalInSeconds = 10, EnableRDNS = true }
            };
        }

        [Fact]
        public void NodeStatusAndResponseTimeByIcmpEcho()
        {
            var result = Collector.Icmp().Poll<NodeStatusAndResponseTimeResult>("N.StatusAndResponseTime.ICMP.SendEcho", StatusSettings());

            Assert.Equal(ResultState.Success, result.Outcome);
            Assert.Equal(NodePolledStatusEnum.Up, result.Status.PolledStatus);
            // Only a non-negative time is required, so a reply measured as zero milliseconds still
            // passes.
            Assert.True(result.ResponseTime.ResponseTimeMilliseconds >= 0);
            // With EnableRDNS set, the DNS field holds the name the polled address resolves back
            // to.
            Assert.Equal("localhost", result.DNS);
        }

        [Fact]
        public void NodeStatusAndResponseTimeBySnmp()
        {
            var result = Collector.Snmp().Poll<NodeStatusAndResponseTimeResult>("N.StatusAndResponseTime.SNMP.sysObjectID", StatusSettings());

            Assert.Equal(NodePolledStatusEnum.Up, result.Status.PolledStatus);
            Assert.Equal("127.0.0.1", result.IPAddress);
        }

        [Fact]
        public void NodeDetailsAndUptimeBySnmp()
        {
            var details = Collector.Snmp().Poll<NodeDetailsResult>("N.Details.SNMP.Generic", new NodeDetailsPollerSettings(false));
            var uptime = Collector.Snmp().Poll<NodeUptimeResult>("N.Uptime.SNMP.Generic");

            Assert.Equal(ResultState.Success, details.Outcome);
            Assert.Equal("ValteMexTestAgent", details.SysName);
            Assert.Equal("ValteMex test rack", details.Location);
            Assert.Equal("noc@valtemex.test", details.Contact);
            // This is the same OID that InventoriesListTheSupportedPollers passes to its
            // SnmpInventorySettings.
            Assert.Equal("1.3.6.1.4.1.8072.3.2.10", details.VendorOID);
            // Only a positive uptime is checked, because a live agent's uptime differs from run to
            // run.
            Assert.True(uptime.SysUptime > 0);
        }

        [Fact]
        public void NodeDetailsAndUptimeByWmi()
        {
            var details = Collector.Wmi().Poll<WinNodeDetailsResult>("N.Details.WMI.Vista", new NodeDetailsPollerSettings(true));
            var uptime = Collector.Wmi().Poll<NodeUptimeResult>("N.Uptime.WMI.XP");

            Assert.Equal("win-host01", details.SysName);
            Assert.Equal(new Version(10, 0, 17763), details.Version);
            Assert.Equal(new[] { "00155D010203" }, details.MAC);
            // The WMI source gives a fixed uptime, so here it can be checked exactly, unlike in
            // the SNMP test above.
            Assert.Equal(352500d, uptime.SysUptime);
        }

        [Fact]
        public void IPAddressListsBySnmpAndWmi()
        {
            var settings = new IPAddressesPollerSettings { IpAddress = "127.0.0.1" };
            var snmp = Collector.Snmp().Poll<IPAddressesResults>("N.IPAddress.SNMP.Generic", settings);
            var wmi = Collector.Wmi().Poll<IPAddressesResults>("N.IPAddress.WMI.Generic", settings);

            Assert.Contains(snmp.NodeIPAddresses, a => a.IPAddress == "127.0.0.1" && a.SubnetMask == "255.0.0.0");
            Assert.Contains(wmi.NodeIPAddresses, a => a.IPAddress == "192.0.2.10" && a.SubnetMask == "255.255.255.0");
        }

        /// <summary>
        /// Replaces the helper's address lookup with whatever array the test last stored, ignoring
        /// the address asked about, so a test can change the node's addresses between polls.
        /// </summary>
        private class ResolvedAddresses : IPAddressesHelper
        {
            public IPAddress[] Addresses;

            public override IPAddress[] GetAddresses(IPAddress address)
            {
                return Addresses;
            }
        }

        [Fact]
        public void AddressGoneFromTheNodeIsNotReportedByTheNextPoll()
        {
            var snmp = Collector.Snmp();
            var resolved = new ResolvedAddresses { Addresses = new[] { IPAddress.Parse("192.0.2.55") } };
            // The poller is built by hand and called through DoPoll rather than Poll, so that this
            // helper can be put in its place.
            var poller = new SNMPIPAddressesPoller { Helper = resolved };
            var settings = new IPAddressesPollerSettings { IpAddress = "127.0.0.1" };

            var first = (IPAddressesResults)poller.DoPoll(snmp.Globals, snmp.Node, settings, snmp.Credential);
            // An empty array: the node now resolves to no addresses.
            resolved.Addresses = new IPAddress[0];
            var second = (IPAddressesResults)poller.DoPoll(snmp.Globals, snmp.Node, settings, snmp.Credential);

            Assert.Contains(first.NodeIPAddresses, a => a.IPAddress == "192.0.2.55");
            Assert.DoesNotContain(second.NodeIPAddresses, a => a.IPAddress == "192.0.2.55");
        }

        [Fact]
        public void CpuAndMemoryBySnmpAndWmi()
        {
            var cpu = Collector.Snmp().Poll<MultiCoreCpuLoadResult>("N.Cpu.SNMP.HrProcessorLoad");
            var memory = Collector.Snmp().Poll<BasicMemoryResult>("N.Memory.SNMP.HrStorage");
            var wmiCpu = Collector.Wmi().Poll<MultiCoreCpuLoadResult>("N.Cpu.WMI.Windows");
            var wmiMemory = Collector.Wmi().Poll<BasicMemoryResult>("N.Memory.WMI.Windows");

            Assert.Equal(37, cpu.CpuLoadPerIndex[0]);
            // These HrStorage figures are the same byte counts the SNMP volume test expects for
            // the "Physical memory" volume.
            Assert.Equal(2147483648d, memory.TotalMemory);
            Assert.Equal(536870912d, memory.UsedMemory);
            // Per-core loads in index order, for two cores.
            Assert.Equal(new[] { 30, 12 }, wmiCpu.CpuLoad);
            // The expected total is the WMI source's figure times 1024, and a precision of 0
            // rounds both values to whole numbers before comparing, so floating-point error in the
            // conversion does not fail the test.
            Assert.Equal(8388148d * 1024, wmiMemory.TotalMemory, 0);
        }

        [Fact]
        public void VolumesBySnmpAndWmi()
        {
            // the setting still names an index the volume no longer has: the poller finds it again by its description
            var snmp = Collector.Snmp().Poll<SnmpVolumeStatisticResult>("V.Statistics.SNMP.Generic", new SnmpVolumePollerSetting { VolumeIndex = 99, VolumeDescription = "Physical memory" });
            var wmi = Collector.Wmi().Poll<VolumeWmiStatisticsResult>("V.Statistics.WMI.Windows",
                new WmiVolumePollerSetting { Caption = "C:", VolumeName = "System", VolumeSerialNumber = "A1B2C3D4", VolumeType = VolumeType.FixedDisk.ToString() });

            Assert.Equal(1, snmp.VolumeIndex);
            Assert.Equal(2147483648L, snmp.VolumeSize);
            Assert.Equal(536870912L, snmp.VolumeUsed);
            // The used space is exactly half the size: 53687091200 × 2 = 107374182400.
            Assert.Equal(107374182400UL, wmi.Size);
            Assert.Equal(53687091200UL, wmi.UsedSpace);
        }

        [Fact]
        public void MountPointStatisticsByWmi()
        {
            // the settings hold the descriptor that the WMI volume inventory reports for the mount point C:\Mount\Data\
            var inventory = Collector.Wmi().Inventory<VolumesWmiInventoryResult>(new VolumesWmiInventory(), new WmiInventorySettings(new Version(10, 0)));
            var settings = new WmiVolumePollerSetting { VolumeType = VolumeType.MountPoint.ToString() };
            // The encoded description fills the settings that name the volume, instead of setting
            // Caption and VolumeName by hand as the test above does.
            settings.PopulateVolumeFromEncodedCaption(inventory.Volumes.Single(v => v.VolumeType == VolumeType.MountPoint).VolumeDescription);
            // The poller type comes from the inventory's own list, so the test follows whichever
            // statistics poller the inventory picks for this host.
            var result = Collector.Wmi().Poll<VolumeWmiStatisticsResult>(inventory.PollerTypes.Single(t => t.StartsWith("V.Statistics")), settings);

            Assert.Equal(53687091200UL, result.Size);
            Assert.Equal(10737418240UL, result.UsedSpace);
        }

        [Fact]
        public void Layer2TopologyData()
        {
            var snmp = Collector.Snmp();
            var cam = snmp.Poll<NodeLayer2Result>("N.Topology_Layer2.SNMP.Dot1dTpFdbNoVLANs", new VlanIDsPollerSettings());
            var ports = snmp.Poll<NodePortsMapResult>("N.Topology_PortsMap.SNMP.Dot1dBaseNoVLANs", new VlanIDsPollerSettings());
            var stp = snmp.Poll<SpanningTreeResult>("N.Topology_STP.SNMP.Dot1dStp");
            var cdp = snmp.Poll<NodeCdpResult>("N.Topology_CDP.SNMP.cdpCacheTable");
            var vlans = snmp.Poll<NodeVlansResult>("N.Topology_Vlans.SNMP.VtpVlan", new VlanPollerSettings { CollectAll = true, InventoryPoll = true });

            Assert.Equal("00AABBCCDD02", cam.Items.Single().MacAddress);
            // The port in the forwarding entry is the one the ports map resolves below, from
            // bridge port 2 to interface index 4.
            Assert.Equal(2, cam.Items.Single().Port);
            Assert.Equal(4, ports.Map.Single(p => p.PortID == 2).IfIndex);
            Assert.Equal("800000AABBCCDD01", stp.BridgeID);
            Assert.Equal(5, stp.PortInfo.Single().PortState);
            Assert.Equal("core-switch", cdp.Items.Single().DeviceId);
            Assert.Equal("198.51.100.1", cdp.Items.Single().IpAddress);
            // Assert.Equal compares sequences in order, so the VLANs must come back as 1, 10, 20
            // in that order.
            Assert.Equal(new[] { 1, 10, 20 }, vlans.Vlans.Select(v => v.VlanID));
        }

        [Fact]
        public void Layer3RouteTableMatchesTheKernelRoutes()
        {
            var result = Collector.Snmp().Poll<RouterPollerResult>("N.Topology_Layer3_IpRouting.SNMP.rolesRouter");

            // /proc/net/route holds the destinations as little-endian hex
            var kernel = File.ReadAllLines("/proc/net/route").Skip(1).Select(l => l.Split('\t')[1])
                .Select(hex => new IPAddress(BitConverter.GetBytes(Convert.ToUInt32(hex, 16))).ToString());
            // Skip(1) drops the header line, and field 1 of each remaining line is the
            // destination; for example, "0001A8C0" parses to 0x0001A8C0, whose bytes on a
            // little-endian host are C0 A8 01 00, read as 192.168.1.0.
            Assert.Equal(ResultState.Success, result.Outcome);
            // Both sides are de-duplicated and sorted as strings, so repeated destinations and row
            // order do not matter, only the set of destinations.
            Assert.Equal(kernel.Distinct().OrderBy(d => d), result.RoutingData.Select(r => r.IpRouteDest).Distinct().OrderBy(d => d));
        }

        [Fact]
        public void InventoriesListTheSupportedPollers()
        {
            var settings = new SnmpInventorySettings("1.3.6.1.4.1.8072.3.2.10");
            var cpu = Collector.Snmp().Inventory<InventoryPollersResult>(new CpuSnmpInventory(), settings);
            var memory = Collector.Snmp().Inventory<InventoryPollersResult>(new MemorySnmpInventory(), settings);
            var volumes = Collector.Snmp().Inventory<VolumesSnmpInventoryResult>(new VolumesSnmpInventory(), settings);

            // Assert.Equal over the whole list means the inventory must offer exactly this one CPU
            // poller.
            Assert.Equal(new[] { "N.Cpu.SNMP.HrProcessorLoad" }, cpu.PollerTypes);
            // The inventory picks the NetSnmpReal memory poller for this device, while the
            // HrStorage poller in the test above still answers when it is named directly.
            Assert.Equal(new[] { "N.Memory.SNMP.NetSnmpReal" }, memory.PollerTypes);
            // This is the volume that the statistics test finds by its description when the index
            // in its settings is out of date.
            Assert.Contains(volumes.Volumes, v => v.VolumeIndex == 1 && v.VolumeType == VolumeType.RAM && v.VolumeDescription == "Physical memory");
        }

        /// <summary>
        /// The serializer is built for the declared base type, and DataContractSerializer only
        /// writes a derived instance that is a known type of that base, so the round trip succeeds
        /// only if the result type is registered with its base; the copy is then cast back to T.
        /// </summary>
        private static T RoundTrip<T>(T result, Type declared)
        {
            var serializer = new System.Runtime.Serialization.DataContractSerializer(declared);
            var stream = new MemoryStream();
            serializer.WriteObject(stream, result);
            stream.Position = 0;
            return (T)serializer.ReadObject(stream);
        }

        [Fact]
        public void HostAndTmmCounterCpuResultsTravelAsTheCpuResultBase()
        {
            // Each result is written as its concrete counter type but handled through the base,
            // and the cast in RoundTrip gives back the derived type, so the counter values can be
            // checked on the copy.
            var host = RoundTrip(new F5HostCountersCpuResult { SysGlobalHostCpuIdle = 900 }, typeof(CpuPollerResultBase));
            var tmm = RoundTrip(new F5TmmCountersCpuResult { TmTotalCycles = 1000 }, typeof(CpuPollerResultBase));

            Assert.Equal(900ul, host.SysGlobalHostCpuIdle);
            Assert.Equal(1000ul, tmm.TmTotalCycles);
        }

        [Fact]
        public void PerCoreRawCounterCpuResultTravelsAsTheCpuResultBase()
        {
            var result = new MultiCpuWinRawCountersResult();
            result.CpuLoad.Add(new WinRawCountersResult { PercentProcessorTime = 42 });

            Assert.Equal(42ul, Assert.Single(RoundTrip(result, typeof(CpuPollerResultBase)).CpuLoad).PercentProcessorTime);
        }

        [Fact]
        public void StackMemoryResultTravelsAsTheMemoryResultBase()
        {
            // An empty member list is given so the test can see it come back empty rather than
            // null; Assert.Empty would throw on null.
            var result = RoundTrip(new CiscoMultiMemoryResult { TotalMemory = 2048, StackMemberMemory = new System.Collections.Generic.List<CiscoMemoryStackMemberResult>() }, typeof(MemoryPollerResultBase));

            Assert.Equal(2048d, result.TotalMemory);
            Assert.Empty(result.StackMemberMemory);
        }

        [Fact]
        public void SilentAgentGivesTheFailedOutcome()
        {
            // This collector is built with a different argument from the other tests and gets no
            // answer; the test checks the failed outcome and the error code reported with it.
            var result = Collector.Snmp(16199).Poll<NodeDetailsResult>("N.Details.SNMP.Generic", new NodeDetailsPollerSettings(false));

            Assert.Equal(ResultState.Failed, result.Outcome);
            Assert.Equal(31040u, result.Error.ErrorCode);
        }
    }
}
