/*
 * Runs whole discovery jobs on one job engine service, which the xUnit class fixture shares across
 * every test in the class. Each test fills a discovery profile. Discover turns that profile into a
 * job description with credentials, SNMP and ICMP settings, schedules it, waits for the finished
 * job and decodes the core plug-in result from XML. The tests then check which nodes, volumes and
 * pollers come back for the loopback addresses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ValteMex.JobEngine;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.DiscoveryPlugin;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using Xunit;

namespace ValteMex.Orion.Discovery.Job.Tests
{
    /// <summary>
    /// A client schedules discovery jobs on the running job engine service and reads back their
    /// results.
    /// </summary>
    public class DiscoveryJobTests : IClassFixture<JobEngineService>
    {
        private readonly JobEngineService service;

        public DiscoveryJobTests(JobEngineService service)
        {
            this.service = service;
        }

        [Fact]
        public void LoopbackRangeGivesTheSnmpdNodeWithItsVolumesAndPollersAndTheOtherAddressesAsIcmpNodes()
        {
            var profile = new CoreDiscoveryPluginConfiguration();
            profile.AddressRange.Add(new IPAddressRange { RangeBegin = "127.0.0.1", RangeEnd = "127.0.0.3" });

            CoreDiscoveryPluginResult result = Discover(profile, false);

            // Sorting the formatted strings makes the check independent of the order nodes are
            // reported in. ICMP nodes have no sysName, hence the trailing space.
            Assert.Equal(new[] { "127.0.0.1 SNMP ValteMexTestAgent", "127.0.0.2 ICMP ", "127.0.0.3 ICMP " },
                result.DiscoveredNodes.Select(n => string.Format("{0} {1} {2}", n.IP, n.SubType, n.SysName)).OrderBy(n => n));
            Assert.All(result.DiscoveredNodes.Where(n => n.SubType == DiscoveredNodeSubType.ICMP), n => Assert.Equal("Unknown", n.MachineType));
            int snmpNode = result.DiscoveredNodes.Single(n => n.SubType == DiscoveredNodeSubType.SNMP).NodeID;
            Assert.All(result.DiscoveredVolumes, v => Assert.Equal(snmpNode, v.DiscoveredNodeID));
            Assert.Contains(result.DiscoveredVolumes, v => v.VolumeDescription == "Physical memory");
            Assert.Contains(result.DiscoveredVolumes, v => v.VolumeDescription == "/");
            // Assert.Subset here requires all five listed pairs to be among the SNMP node's
            // pollers, and extra pollers are allowed.
            Assert.Subset(new HashSet<string>(result.DiscoveredPollers.Where(p => p.NetObjectID == snmpNode).Select(p => p.NetObjectType + ":" + p.PollerType)),
                new HashSet<string> { "N:N.Status.ICMP.Native", "N:N.Details.SNMP.Generic", "N:N.Cpu.SNMP.HrProcessorLoad", "N:N.Topology_CDP.SNMP.cdpCacheTable", "V:V.Details.SNMP.Generic" });
            // Every poller of any other node must be an ICMP one.
            Assert.All(result.DiscoveredPollers.Where(p => p.NetObjectID != snmpNode), p => Assert.Contains(".ICMP.", p.PollerType));
            Assert.NotEmpty(result.DiscoveredMACAddresses);
        }

        [Fact]
        public void WmiPreferredDiscoveryGivesTheWindowsHostOfTheWmiStandIn()
        {
            var profile = new CoreDiscoveryPluginConfiguration { PreferredPollingMethod = PreferredPollingMethod.WMI };
            // A single bulk-list address is used, and Discover is asked to add the WMI credential
            // so that WMI can be tried.
            profile.BulkList.Add("127.0.0.1");

            CoreDiscoveryPluginResult result = Discover(profile, true);

            var node = Assert.Single(result.DiscoveredNodes);
            Assert.Equal("127.0.0.1 WMI WIN-HOST01", string.Format("{0} {1} {2}", node.IP, node.SubType, node.SysName));
            Assert.Contains(result.DiscoveredVolumes, v => v.VolumeDescription.StartsWith("C: Label:System", StringComparison.Ordinal));
            Assert.Contains(result.DiscoveredPollers, p => p.PollerType == "N.Cpu.WMI.Windows");
        }

        [Fact]
        public void SubnetWithoutHostAddressesFindsNothing()
        {
            var profile = new CoreDiscoveryPluginConfiguration();
            profile.SubnetList.Add(new Subnet("127.0.0.4", "255.255.255.254") { Selected = true });

            CoreDiscoveryPluginResult result = Discover(profile, false);

            Assert.Empty(result.DiscoveredNodes);
            Assert.Empty(result.DiscoveredPollers);
        }

        /// <summary>
        /// Builds the core job description as the plug-in does from the profile (targets and
        /// credentials), schedules the job and reads its result stream. WMI is tried only with a
        /// WMI credential.
        /// </summary>
        private CoreDiscoveryPluginResult Discover(CoreDiscoveryPluginConfiguration profile, bool withWmiCredential)
        {
            // The targets come from whichever of the profile's range, bulk list or subnet list the
            // test filled.
            var core = new CoreDiscoveryPluginJobDescription { Targets = NetworkHelper.EnumerateNetworkTargets(profile) };
            core.Credentials.Add(new SnmpCredentialsV2 { ID = 1, Name = "public", Community = "public" });
            if (withWmiCredential)
                core.Credentials.Add(new UsernamePasswordCredential("Administrator", "secret") { ID = 2, Name = "wmi" });
            // ProfileId 3 must come back in the decoded result and is asserted there.
            var description = new OrionDiscoveryJobDescription
            {
                EngineId = 1,
                ProfileId = 3,
                IcmpTimeout = TimeSpan.FromSeconds(1),
                PreferredPollingMethod = profile.PreferredPollingMethod,
                SnmpConfiguration = { SnmpPort = 16161, SnmpTimeout = TimeSpan.FromSeconds(2), SnmpRetries = 1, MaxSnmpReplies = 10 }
            };
            description.PluginJobDescriptions.Add(core);

            IJobScheduler client = service.CreateClient();
            // The job carries the serialized description as its configuration. It names the
            // discovery job type by assembly-qualified name so the engine can load that type from
            // the plug-in.
            var job = new JobDescription { TypeName = typeof(OrionDiscoveryJob).AssemblyQualifiedName, JobDetailConfiguration = SerializationHelper.ToXmlString(description) };
            // The listener's address is given as the result target. The returned id is what
            // WaitForResult matches finished jobs on.
            Guid jobId = client.AddJob(new ScheduledJob(job, TimeSpan.Zero, service.Address.ToString(), "discovery"));

            // WaitForResult checks the listener every 200 ms for up to three minutes and throws
            // TimeoutException after that.
            FinishedJobInfo finished = service.WaitForResult(jobId);
            Assert.Equal(JobState.Complete, finished.Result.State);
            // A single small result stream comes back in the result itself.
            string xml = finished.Result.IsResultStreamed ? ReadStream(client, finished.Result.JobId) : Encoding.UTF8.GetString(finished.Result.Output);
            var result = SerializationHelper.FromXmlString<DiscoveryResultBase>(xml);
            Assert.Equal(3, result.ProfileID);
            return result.GetPluginResultOfType<CoreDiscoveryPluginResult>();
        }

        private static string ReadStream(IJobScheduler client, Guid jobId)
        {
            // The discovery job writes its result to this named stream, which is read whole as
            // UTF-8 text.
            using (Stream stream = client.GetJobResultStream(jobId, OrionDiscoveryJob.DiscoveryResultStreamName))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

    }
}
