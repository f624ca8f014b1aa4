/*
 * Checks two stages of discovery without a job engine. The first test feeds targets and
 * credentials through DiscoveryManager and reads back the configuration sections it builds. The
 * second runs a DiscoveryProcess with a fake alive check and a fake inventory step. It checks how
 * endpoints found during inventory are fed back into the run, and how cancelling before Run
 * behaves. The fakes send nothing on the network, so results depend only on the address lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.Orion.Core.DiscoveryPlugin;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Models;
using ValteMex.Orion.Discovery.Contract.PostProcessing;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Orion.Discovery.Framework;
using ValteMex.Orion.Discovery.Framework.Model;
using ValteMex.Orion.Discovery.Framework.Snmp;
using ValteMex.Orion.Discovery.Job.Discovery;
using Xunit;

namespace ValteMex.Orion.Discovery.Job.Tests
{
    public class DiscoveryRulesTests
    {
        [Fact]
        public void TargetsBecomeSingleEndpointsAndMergedRanges()
        {
            var description = new CoreDiscoveryPluginJobDescription();
            description.Targets.Add(new SingleIpTarget("127.0.0.9"));
            description.Targets.Add(new IpRangeTarget("127.0.0.10", "127.0.0.20"));
            description.Targets.Add(new IpRangeTarget("127.0.0.15", "127.0.0.30"));
            description.Targets.Add(new IpRangeTarget("127.0.0.31", "127.0.0.31"));
            description.Targets.Add(new SubnetTarget("127.0.1.0", "255.255.255.252"));
            // A /31 has no address left once network and broadcast are dropped, so it adds no
            // enumerator.
            description.Targets.Add(new SubnetTarget("127.0.2.4", "255.255.255.254"));
            description.Credentials.Add(new SnmpCredentialsV2 { Community = "public" });
            description.Credentials.Add(new UsernamePasswordCredential("admin", "secret"));
            var context = new DiscoveryJobContext(1, 2, 0, TimeSpan.FromSeconds(1), new DiscoveryCommonSnmpConfiguration { SnmpPort = 16161, SnmpTimeout = TimeSpan.FromSeconds(3) }, false,
                new TechnologyPreferenceHelper(new List<Type>()));
            context.PluginJobDescriptions.Add(description);
            var manager = new DiscoveryManager();

            var configuration = manager.GetDiscoveryConfiguration(context);

            var endpoints = (StaticEndpointConfigurationSection)configuration.GetSection("StaticEndpointConfiguration");
            // The single IP stays a static endpoint rather than becoming a one-address range.
            Assert.Equal(new[] { "127.0.0.9" }, endpoints.Endpoints.Select(e => e.IPAddress));
            Assert.Equal(new[] { "127.0.0.10-127.0.0.31", "127.0.1.1-127.0.1.2" },
                endpoints.AddressEnumerators.Select(r => r.StartAddress + "-" + r.EndAddress));
            var snmp = (SnmpConfigurationSection)configuration.GetSection("SnmpConfiguration");
            Assert.Equal(16161, snmp.AgentPort);
            // The three-second SnmpTimeout appears as 3000, in milliseconds.
            Assert.Equal(3000, snmp.RequestTimeout);
            Assert.Same(description, configuration.GetJobDescription<CoreDiscoveryPluginJobDescription>());
            // The V2 credential is found when asking for SnmpCredentials, and the username and
            // password credential is found under its own type.
            Assert.Single(manager.GetDiscoveryCredentialManager(context).GetCredentialsOfType<SnmpCredentials>());
            Assert.Single(manager.GetDiscoveryCredentialManager(context).GetCredentialsOfType<UsernamePasswordCredential>());
        }

        [Fact]
        public void EndpointsFoundByInventoryMakeTheNextHopOnceAndCancelStopsTheRun()
        {
            var configuration = new DiscoveryConfigurationManager();
            var section = new StaticEndpointConfigurationSection();
            section.Endpoints.Add(new StaticEndpointElement { IPAddress = "127.0.0.1" });
            section.Endpoints.Add(new StaticEndpointElement { IPAddress = "127.0.0.2" });
            configuration.AddSection(section.Key, section);
            var detection = new AliveDetection("127.0.0.1", "127.0.0.3");
            var inventory = new NeighbourInventory();

            DiscoveryRun run = new DiscoveryProcess(configuration, new CredentialStore(), new DiscoveryProcessFlags(), new Activity[] { detection },
                new InventoryStep[] { inventory }, new PostProcessingTask[0], null, 1, 0, 0).Run();

            Assert.Equal(new[] { "127.0.0.1", "127.0.0.2", "127.0.0.3" }, detection.Probed.OrderBy(ip => ip));
            Assert.Equal(new[] { "127.0.0.1", "127.0.0.3" }, run.Endpoints.Select(e => e.IPAddress.ToString()).OrderBy(ip => ip));
            Assert.Equal(ValteMex.Orion.Discovery.Contract.Enums.DiscoveryOutcome.Success, run.Outcome);

            var canceled = new DiscoveryProcess(configuration, new CredentialStore(), new DiscoveryProcessFlags(), new Activity[] { new AliveDetection() },
                new InventoryStep[] { new NeighbourInventory() }, new PostProcessingTask[0], null, 1, 0, 0);
            // Cancel is called before Run, so the run ends with no endpoints and a Canceled
            // outcome. The same configuration gave two endpoints above.
            canceled.Cancel();
            run = canceled.Run();
            Assert.Empty(run.Endpoints);
            Assert.Equal(ValteMex.Orion.Discovery.Contract.Enums.DiscoveryOutcome.Canceled, run.Outcome);
        }

        /// <summary>
        /// Makes the given addresses live ICMP endpoints without sending anything.
        /// </summary>
        private class AliveDetection : Activity
        {
            private readonly string[] alive;

            public AliveDetection(params string[] alive)
            {
                this.alive = alive;
            }

            /// <summary>
            /// Records every address Execute sees, alive or not, so the test can count probes.
            /// </summary>
            public List<string> Probed { get; } = new List<string>();

            protected override void Execute(ActivityContext activityContext, DiscoveredEndpoint endpoint)
            {
                // List<T> is not safe for concurrent adds, so the lock guards the list in case the
                // process runs activities for several endpoints at once.
                lock (Probed)
                    Probed.Add(endpoint.IPAddress.ToString());
                if (alive.Contains(endpoint.IPAddress.ToString()))
                    endpoint.AddProtocol(new DiscoveredIcmpContext());
            }
        }

        /// <summary>
        /// Reports 127.0.0.3 and the endpoint itself as neighbours of 127.0.0.1.
        /// </summary>
        private class NeighbourInventory : InventoryStep
        {
            protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
            {
                return endpoint;
            }

            public override bool ShouldExecute(DiscoveredEndpoint endpoint)
            {
                return endpoint.IPAddress.Equals(IPAddress.Parse("127.0.0.1"));
            }

            protected override void Execute(ActivityContext activityContext, DiscoveredEndpoint endpoint)
            {
                activityContext.NewEndPoints.AddNewEndpoint(new DiscoveredEndpoint("127.0.0.3") { IPAddress = IPAddress.Parse("127.0.0.3") });
                // Reporting the endpoint's own address checks that an already known endpoint does
                // not start another hop.
                activityContext.NewEndPoints.AddNewEndpoint(new DiscoveredEndpoint("127.0.0.1") { IPAddress = IPAddress.Parse("127.0.0.1") });
            }
        }
    }
}
