/*
 * Checks the pollers framework's helpers in process, then runs SNMP walks against a live agent.
 * The first class needs nothing outside the process: credentials, data contract and XML round
 * trips, factory lookup, name resolution, a failed SNMP task's continuation and observer
 * subscriptions. The second class joins the "snmpd" xUnit collection and sends real requests to
 * the agent on loopback at SnmpdFixture.Port through shared static settings and a v2 community.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;
using ValteMex.TestSupport;
using Xunit;

namespace ValteMex.Orion.Pollers.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void CredentialsOfAnotherKindAreRefused()
        {
            var snmp = new SnmpCredentialsV2 { Community = "public" };
            // ValidateCredentials hands back the same instance when it is of the requested kind,
            // since a v2 community credential passes as SnmpCredentials; another kind throws
            // InvalidCastException and null throws ArgumentNullException.
            Assert.Same(snmp, SettingsHelper.ValidateCredentials<SnmpCredentials>(snmp));
            Assert.Throws<InvalidCastException>(() => SettingsHelper.ValidateCredentials<SnmpCredentials>(new UsernamePasswordCredential("u", "p")));
            Assert.Throws<ArgumentNullException>(() => SettingsHelper.ValidateCredentials<SnmpCredentials>(null));
        }

        [Fact]
        public void NodeSettingsTravelInTheSharedContractNamespace()
        {
            // The serializer is declared for SettingsBase, so the derived SnmpSettings has to be
            // known to the base for the write and the cast after the read to succeed.
            var serializer = new DataContractSerializer(typeof(SettingsBase));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new SnmpSettings { TargetIP = IPAddress.Loopback, AgentPort = 16161 });

            Assert.Contains("\"http://schemas.valtemex.com/2008/Orion\"", System.Text.Encoding.UTF8.GetString(stream.ToArray()));
            // WriteObject leaves the stream at its end; without rewinding, ReadObject would find
            // nothing to read.
            stream.Position = 0;
            var read = (SnmpSettings)serializer.ReadObject(stream);
            Assert.Equal(IPAddress.Loopback, read.TargetIP);
            Assert.Equal(16161, read.AgentPort);
        }

        [Fact]
        public void PollerConfigurationRoundTripsThroughXml()
        {
            var configuration = new PollerConfiguration { Assignment = new PollerAssignment("N", 7, "N.Details.SNMP.Generic"), SettingID = 3 };

            var read = PollerConfiguration.FromXmlString(configuration.ToXmlString());

            Assert.Equal("N.Details.SNMP.Generic", read.Assignment.PollerType);
            Assert.Equal(7, read.Assignment.NetObjectID);
            Assert.Equal(3, read.SettingID);
        }

        [Fact]
        public void UnknownPollerTypeIsRefused()
        {
            // An unknown poller type throws KeyNotFoundException rather than giving back null.
            Assert.Throws<KeyNotFoundException>(() => PollerFactory.GetInstance().CreatePoller("N.Nothing.SNMP.Missing"));
        }

        [Fact]
        public void LoopbackResolvesBothWays()
        {
            // With either value of the third argument, loopback resolves to "localhost", so the
            // "old" name passed in is not kept.
            Assert.Equal("localhost", AddressResolutionHelper.LookupName(IPAddress.Loopback, "old", false));
            Assert.Equal("localhost", AddressResolutionHelper.LookupName(IPAddress.Loopback, "old", true));
            Assert.Equal(IPAddress.Loopback, AddressResolutionHelper.LookupAddress("localhost", IPAddress.Any, 4));
            // An empty name gives back the fallback address passed in, here IPAddress.Any.
            Assert.Equal(IPAddress.Any, AddressResolutionHelper.LookupAddress(string.Empty, IPAddress.Any, 4));
        }

        [Fact]
        public void FailedSnmpRequestPassesItsErrorOn()
        {
            // A task already failed with a timeout plays an SNMP request that got no reply.
            var request = new System.Threading.Tasks.TaskCompletionSource<ValteMex.Net.SNMP.SNMPResponse>();
            request.SetException(new TimeoutException("no reply"));
            // ContinueSnmp is reached by reflection on SnmpTaskExtension and closed over int, the
            // callback's result type.
            var continueSnmp = typeof(SnmpHelper).Assembly.GetType("ValteMex.Orion.Pollers.Framework.SNMP.SnmpTaskExtension").GetMethod("ContinueSnmp").MakeGenericMethod(typeof(int));
            Func<ValteMex.Net.SNMP.SNMPResponse, int> callback = response => 1;

            var polled = (System.Threading.Tasks.Task<int>)continueSnmp.Invoke(null, new object[] { request.Task, callback });

            // Wait throws AggregateException whose inner exception is the request's
            // TimeoutException, so the callback's 1 is never returned.
            Assert.IsType<TimeoutException>(Assert.Throws<AggregateException>(() => polled.Wait()).InnerException);
        }

        private sealed class Recorder : IObserver<int>
        {
            public readonly List<int> Values = new List<int>();
            public void OnNext(int value) { Values.Add(value); }
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }

        [Fact]
        public void DisposedSubscriptionStopsOnlyItsOwnObserver()
        {
            var observable = new Observable<int>();
            var first = new Recorder();
            var second = new Recorder();
            var subscription = observable.Subscribe(first);
            observable.Subscribe(second);

            subscription.Dispose();
            observable.OnNext(1);

            Assert.Empty(first.Values);
            Assert.Equal(new[] { 1 }, second.Values);
        }
    }

    /// <summary>
    /// The collection shares the snmpd fixture, and xUnit does not run these tests in parallel with
    /// others of that collection.
    /// </summary>
    [Collection("snmpd")]
    public class SnmpHelperTests
    {
        private static readonly SnmpGlobalSettings Globals = new SnmpGlobalSettings();
        private static readonly SnmpSettings Node = new SnmpSettings { TargetIP = IPAddress.Loopback, AgentPort = SnmpdFixture.Port };
        private static readonly SnmpCredentials Community = new SnmpCredentialsV2 { Community = "public" };

        [Fact]
        public void SubTreeWalkStopsWithTheReplyThatMeetsTheStopCondition()
        {
            var all = SnmpHelper.GetSubTree("1.3.6.1.2.1.1", Globals, Node, Community);
            // The predicate ends the walk at the reply whose OID matches, and that reply is kept
            // in the result.
            var items = SnmpHelper.GetSubTree("1.3.6.1.2.1.1", Globals, Node, Community, coid => coid.OID == "1.3.6.1.2.1.1.4.0");

            Assert.Contains(items, i => i.OID == "1.3.6.1.2.1.1.4.0" && i.Value == "noc@valtemex.test");
            // Fewer items than the full walk shows the walk stopped early; MaxReplies bounds the
            // count either way.
            Assert.True(items.Count <= Globals.MaxReplies && items.Count < all.Count);
        }

        [Fact]
        public void TableColumnsAreJoinedByRowIndex()
        {
            var table = SnmpHelper.GetTable(new[] { "1.3.6.1.2.1.17.1.4.1.1", "1.3.6.1.2.1.17.1.4.1.2" }, Globals, Node, Community);

            // Two columns give three arrays: table[0] holds the row indexes as OIDs, then one
            // array per column in the order asked, all aligned by position.
            Assert.Equal(3, table.Length);
            Assert.Equal(new[] { "1", "2" }, table[0].Select(row => row.OID).OrderBy(o => o));
            // Row i pairs the first column's value with the second's; for example, the row whose
            // first value is "2" maps to "4".
            var ifIndexByPort = Enumerable.Range(0, table[0].Length).ToDictionary(i => table[1][i].Value, i => table[2][i].Value);
            Assert.Equal("4", ifIndexByPort["2"]);
        }
    }
}
