/*
 * Tests discovery model rules: subnet parsing and matching, cron-based time windows, merging of
 * discovery job progress, license checks, filtering and merging of plugin results, and ordering of
 * protocols by preference. CreateResult builds two nodes, the second one unselected, each with one
 * volume and one node poller, so the licensing, filtering and merging cases start from the same
 * data. The three small protocol classes only report a protocol type and give
 * TechnologyPreferenceHelper types to order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Models.Schedules;
using Xunit;

namespace ValteMex.Orion.Core.Models.Tests
{
    public class DiscoveryRulesTests
    {
        private class IcmpProtocol : IDiscoveredProtocol { public string ProtocolType { get { return "ICMP"; } } }
        private class SnmpProtocol : IDiscoveredProtocol { public string ProtocolType { get { return "SNMP"; } } }
        private class WmiProtocol : IDiscoveredProtocol { public string ProtocolType { get { return "WMI"; } } }

        [Fact]
        public void SubnetMasksHostBitsAndMatchesAddresses()
        {
            // The host bits are cleared: with a 24-bit mask the last octet 77 becomes 0, and the
            // CIDR form joins that network address to the mask length.
            var subnet = new Subnet("192.168.1.77", "255.255.255.0");

            Assert.Equal("192.168.1.0", subnet.SubnetIP);
            Assert.Equal("192.168.1.0/24", subnet.SubnetCIDR);
            Assert.True(subnet.IsValidCIDR());
            Assert.True(subnet.AdressInSubnet(IPAddress.Parse("192.168.1.200")));
            Assert.False(subnet.AdressInSubnet(IPAddress.Parse("192.168.2.1")));
            Assert.Equal("C", subnet.ClassName);
            Assert.Equal("Class C (192.168.1.0/255.255.255.0)", subnet.SubnetClass);

            // Setting SubnetCIDR derives the mask, so /16 sets the first two octets in full.
            var fromCidr = new Subnet { SubnetCIDR = "10.20.0.0/16" };
            Assert.Equal("255.255.0.0", fromCidr.SubnetMask);

            // A prefix length above 32 is not valid CIDR, and the result is an empty SubnetIP
            // rather than an exception.
            var invalid = new Subnet { SubnetCIDR = "10.20.0.0/40" };
            Assert.Equal(string.Empty, invalid.SubnetIP);
            Assert.False(invalid.IsValidCIDR());
            // The constructor refuses a multicast address with ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Subnet("224.0.0.1", "255.255.255.0"));
        }

        [Fact]
        public void SubnetEnteredWithHostBitsMatchesItsAddresses()
        {
            // Even when entered with host bits still set, the subnet matches on the network part
            // alone.
            var subnet = new Subnet { SubnetCIDR = "192.168.1.77/24" };

            Assert.True(subnet.AdressInSubnet(IPAddress.Parse("192.168.1.200")));
            Assert.False(subnet.AdressInSubnet(IPAddress.Parse("192.168.2.77")));
        }

        [Fact]
        public void TimeWindowsFollowTheCronExpression()
        {
            // The window opens daily at 22:00 UTC and lasts 8 hours, covering 22:00 to 06:00, so
            // 03:00 falls inside it and 12:00 falls outside.
            var night = new TimePeriodSchedule
            {
                CronExpression = "0 22 * * *",
                Duration = TimeSpan.FromHours(8),
                StartTime = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc),
                CronExpressionTimeZoneInfoId = "UTC",
                EnabledDuringTimePeriod = true
            };
            var at3 = new DateTime(2020, 3, 10, 3, 0, 0, DateTimeKind.Utc);
            var at12 = new DateTime(2020, 3, 10, 12, 0, 0, DateTimeKind.Utc);

            Assert.True(night.IsInsideTimePeriod(at3, at3));
            Assert.False(night.IsInsideTimePeriod(at12, at12));
            // A moment before StartTime is outside the window even at an hour the cron expression
            // covers, and the second argument may be null.
            Assert.False(night.IsInsideTimePeriod(new DateTime(2019, 12, 31, 23, 0, 0, DateTimeKind.Utc), null));
            Assert.False(night.IsInsideTimePeriod(at12, at12, true));

            // A window with EnabledDuringTimePeriod set to false blocks scheduling from 02:00 to
            // 04:00.
            var blocking = new TimePeriodSchedule
            {
                CronExpression = "0 2 * * *",
                Duration = TimeSpan.FromHours(2),
                StartTime = night.StartTime,
                CronExpressionTimeZoneInfoId = "UTC",
                EnabledDuringTimePeriod = false
            };
            // At 03:00 both windows apply and the blocking one wins. At 05:00 only the night
            // window applies. With the blocking window alone, 12:00 lies outside it and counts as
            // scheduled.
            Assert.False(TimePeriodSchedule.IsScheduled(at3, at3, new[] { night, blocking }));
            Assert.True(TimePeriodSchedule.IsScheduled(at3.AddHours(2), at3.AddHours(2), new[] { night, blocking }));
            Assert.True(TimePeriodSchedule.IsScheduled(at12, at12, new[] { blocking }));
        }

        [Fact]
        public void ProgressOfPartialJobsIsMergedIntoTheOriginal()
        {
            var progress = new OrionDiscoveryJobProgressInfo { JobId = Guid.NewGuid(), EndPointName = "10.0.0.1", TotalElementCount = 5 };
            progress.IncreaseDiscoveredObjectsCount("Nodes", 2);

            var partial = new OrionDiscoveryJobProgressInfo { JobId = Guid.NewGuid(), TotalElementCount = 3, ProcessedElementCount = 1 };
            partial.DiscoveredNetObjects["Nodes"] = 4;
            partial.DiscoveredNetObjects["Volumes"] = 1;
            // Merging the same partial job twice counts it once, giving totals of 5 + 3 = 8 and
            // Nodes of 2 + 4 = 6, so each job's latest progress replaces its earlier figures.
            progress.MergeWithNewProgress(partial);
            progress.MergeWithNewProgress(partial);

            Assert.Equal(8, progress.TotalElementCount);
            Assert.Equal(1, progress.ProcessedElementCount);
            Assert.Equal(6, progress.DiscoveredNetObjects["Nodes"]);
            Assert.Equal(1, progress.DiscoveredNetObjects["Volumes"]);
            // Once progress holds figures from more than one endpoint, the endpoint name shows as
            // an ellipsis.
            Assert.Equal("...", progress.EndPointName);

            progress.Status = new DiscoveryComplexStatus(DiscoveryStatus.Unknown, string.Empty, DiscoveryPhase.Inventory);
            var original = new OrionDiscoveryJobProgressInfo { JobId = progress.JobId, TotalElementCount = 5, ProcessedElementCount = 2, Status = progress.Status };
            // New progress with the original JobId replaces the original's own figures. The total
            // stays 5 + 3 = 8, and Nodes becomes 0 from the new original plus 4 from the partial
            // job, since the earlier 2 are gone.
            progress.MergeWithNewProgress(original);
            Assert.Equal(8, progress.TotalElementCount);
            Assert.Equal(4, progress.DiscoveredNetObjects["Nodes"]);
            Assert.Equal(3 * 6 + 8 * 3, progress.Primary);
        }

        [Fact]
        public void ProgressOfTheLastHopReachesTheTotal()
        {
            var progress = new OrionDiscoveryJobProgressInfo
            {
                TotalHopCount = 1,
                HopNumber = 1,
                TotalElementCount = 5,
                ProcessedElementCount = 5,
                Status = new DiscoveryComplexStatus(DiscoveryStatus.InProgress, string.Empty, DiscoveryPhase.Processing)
            };

            // On the last hop with every element processed, Primary is expected to have reached
            // TotalPrimary.
            Assert.Equal(progress.TotalPrimary, progress.Primary);
        }

        private static CoreDiscoveryPluginResult CreateResult()
        {
            var result = new CoreDiscoveryPluginResult();
            result.DiscoveredNodes.Add(new DiscoveredNode { NodeID = 1, IP = IPAddress.Parse("10.0.0.1") });
            result.DiscoveredNodes.Add(new DiscoveredNode { NodeID = 2, IP = IPAddress.Parse("10.0.0.2"), IsSelected = false });
            result.DiscoveredVolumes.Add(new DiscoveredVolume { DiscoveredNodeID = 1, VolumeIndex = 1 });
            result.DiscoveredVolumes.Add(new DiscoveredVolume { DiscoveredNodeID = 2, VolumeIndex = 1 });
            result.DiscoveredPollers.Add(new DiscoveredPoller { NetObjectID = 1, NetObjectType = "N", PollerType = "N.Cpu.SNMP.HrProcessorLoad" });
            result.DiscoveredPollers.Add(new DiscoveredPoller { NetObjectID = 2, NetObjectType = "N", PollerType = "N.Details.SNMP.Generic" });
            return result;
        }

        [Fact]
        public void LicenceIsCheckedAgainstSelectedObjects()
        {
            var result = CreateResult();
            List<ElementLicenseInfo> infos;

            // Licensing counts only selected objects. Node 2 is unselected, so one new node on top
            // of 9 in use fits the limit of 10.
            Assert.True(result.CheckLicensingStatusForImport(
                new Dictionary<string, int> { { "Nodes", 9 }, { "Volumes", 0 } },
                new Dictionary<string, int> { { "Nodes", 10 }, { "Volumes", 100 } }, out infos));
            Assert.Empty(infos);

            // With 10 already in use, the one selected node goes over the limit of 10 by 1, and
            // this is reported as a single Nodes entry.
            Assert.False(result.CheckLicensingStatusForImport(
                new Dictionary<string, int> { { "Nodes", 10 }, { "Volumes", 0 } },
                new Dictionary<string, int> { { "Nodes", 10 }, { "Volumes", 100 } }, out infos));
            var info = Assert.Single(infos);
            Assert.Equal("Nodes", info.Name);
            Assert.Equal(1, info.ExceededBy);

            // When the limits have no entry for Nodes, the check throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => result.CheckLicensingStatusForImport(
                new Dictionary<string, int> { { "Nodes", 1 } }, new Dictionary<string, int>(), out infos));
        }

        [Fact]
        public void FilteringKeepsSelectedNodesAndFollowsMetaObjectSelection()
        {
            var result = CreateResult();
            // GetDiscoveredObjects is enumerated first so the CPU and memory objects exist; the
            // entry at 1 is then unselected.
            result.GetDiscoveredObjects().ToList();
            result.DiscoveredCpuAndMemoryObjects[1].IsSelected = false;

            // Filtering drops the unselected node together with its volume and poller. Node 1's
            // CPU poller is kept but marked unselected, and the original result keeps both nodes.
            var filtered = (CoreDiscoveryPluginResult)result.GetFilteredPluginResult();

            Assert.Equal(1, Assert.Single(filtered.DiscoveredNodes).NodeID);
            Assert.Equal(1, Assert.Single(filtered.DiscoveredVolumes).DiscoveredNodeID);
            var poller = Assert.Single(filtered.DiscoveredPollers);
            Assert.False(poller.IsSelected);
            Assert.Equal(2, result.DiscoveredNodes.Count);
        }

        [Fact]
        public void MergedResultsGetNewNodeIdsAndRemappedChildren()
        {
            var result = CreateResult();
            var other = CreateResult();
            var mapping = new DiscoveryPluginResultObjectMapping();

            // Merging renumbers the other result's nodes after the existing ones, so its nodes 1
            // and 2 become 3 and 4. Its volumes and pollers follow the new IDs, and merged pollers
            // take the given profile ID of 42.
            result.MergeResults(other, mapping, 42);

            Assert.Equal(new[] { 1, 2, 3, 4 }, result.DiscoveredNodes.Select(n => n.NodeID));
            Assert.Equal(new[] { 1, 2, 3, 4 }, result.DiscoveredVolumes.Select(v => v.DiscoveredNodeID));
            Assert.Equal(new[] { 3, 4 }, result.DiscoveredPollers.Skip(2).Select(p => p.NetObjectID));
            Assert.Equal(42, result.DiscoveredPollers.Last().ProfileID);
        }

        [Fact]
        public void ProtocolsAreOrderedByPreferenceThenInputOrder()
        {
            var helper = new TechnologyPreferenceHelper(new List<Type> { typeof(SnmpProtocol), typeof(IcmpProtocol) });
            var wmi = new WmiProtocol();
            var icmp = new IcmpProtocol();
            var snmp = new SnmpProtocol();

            // Listed types come first in list order, SNMP then ICMP, and the unlisted WMI follows.
            // Building a helper with a type that is not a protocol throws
            // InvalidOperationException.
            var ordered = helper.OrderProtocols(new IDiscoveredProtocol[] { wmi, icmp, snmp });

            Assert.Equal(new IDiscoveredProtocol[] { snmp, icmp, wmi }, ordered);
            Assert.Throws<InvalidOperationException>(() => new TechnologyPreferenceHelper(new List<Type> { typeof(string) }));
        }
    }
}
