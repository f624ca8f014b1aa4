/*
 * Checks how an inventory step records its runs on a discovered endpoint and reports them to an
 * activity watcher. It also checks that some DiscoveryOutcome names share one value. The context
 * is built from a Host that answers every configuration, credential and endpoint-storage call with
 * nothing or an empty list, so the outcome depends only on the step's own code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.Common.Security;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Discovery.Contract.Configuration;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.Inventory;
using Xunit;

namespace ValteMex.Orion.Discovery.Contract.Tests
{
    public class ActivityTests
    {
        /// <summary>
        /// Logs each call as "+type@ip" for an add and "-type@ip" for a remove. The test can then
        /// pair an add with its remove by swapping the sign.
        /// </summary>
        private class Watcher : IActivityWatcher
        {
            public readonly List<string> Calls = new List<string>();
            public void AddActivity(string ip, string activityType) { Calls.Add("+" + activityType + "@" + ip); }
            public void RemoveActivity(string ip, string activityType) { Calls.Add("-" + activityType + "@" + ip); }
        }

        private class Host : IConfigurationManager, ICredentialManager, INewEndPointsStorage
        {
            public DiscoveryConfigurationSection GetSection(string name) { return null; }
            public T GetJobDescription<T>() where T : DiscoveryPluginJobDescriptionBase { return null; }
            public List<T> GetCredentialsOfType<T>() { return new List<T>(); }
            public void AddNewEndpoint(DiscoveredEndpoint newEndpoint) { }
            public void AddEndPointEnumerator(IEnumerable<DiscoveredEndpoint> endpointSource) { }
        }

        private class PingStep : InventoryStep
        {
            public bool Fail;

            protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
            {
                return endpoint;
            }

            protected override void Execute(ActivityContext activityContext, DiscoveredEndpoint endpoint)
            {
                // A failing run throws instead of adding a result, which shows what Invoke keeps
                // when Execute throws.
                if (Fail)
                    throw new InvalidOperationException("no answer");

                endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Ok));
            }
        }

        private static ActivityContext CreateContext(Watcher watcher)
        {
            var host = new Host();
            return new ActivityContext(host, host, new DiscoveryProcessFlags(), host, watcher);
        }

        [Fact]
        public void InventoryStepRecordsItsRunOnTheEndpoint()
        {
            var watcher = new Watcher();
            var endpoint = new DiscoveredEndpoint("10.0.0.5") { IPAddress = IPAddress.Parse("10.0.0.5") };

            new PingStep().Invoke(CreateContext(watcher), endpoint);
            new PingStep { Fail = true }.Invoke(CreateContext(watcher), endpoint);

            // Only the successful run leaves an activity result. The Ok that the step added reads
            // back as Success.
            var result = Assert.Single(endpoint.ActivityResults);
            Assert.Equal(DiscoveryOutcome.Success, result.Outcome);
            Assert.Equal(typeof(PingStep), result.ActivityType);
            // Both runs appear as discovery methods named after the step class, the failing run
            // included.
            Assert.Equal(new[] { "PingStep", "PingStep" }, endpoint.GetDiscoveryMethods().Select(m => m.Method));
            // There are four calls, one add and one remove per Invoke, and each remove names the
            // same type and address as its add.
            Assert.Equal(4, watcher.Calls.Count);
            Assert.Equal(watcher.Calls[0].Replace('+', '-'), watcher.Calls[1]);
            Assert.Throws<ArgumentNullException>(() => new PingStep().Invoke(CreateContext(watcher), null));
        }

        [Fact]
        public void OutcomeSynonymsReadAsTheirBaseOutcome()
        {
            // Exception equals Error and EndpointUnreachable equals NotReachable, so either name
            // compares the same. Warning is a separate value from Success.
            Assert.Equal(DiscoveryOutcome.Error, DiscoveryOutcome.Exception);
            Assert.Equal(DiscoveryOutcome.NotReachable, DiscoveryOutcome.EndpointUnreachable);
            Assert.NotEqual(DiscoveryOutcome.Warning, DiscoveryOutcome.Success);
        }
    }
}
