/*
 * Runs SNMPManager queries against a live agent started by SnmpdFixture. The tests cover v1 and
 * v2c Get, GetNext, GetBulk, Walk and Set, v3 with several authentication and privacy pairs, the
 * callback, interface and async forms, and timeout and cancellation. xUnit builds a new instance,
 * and so a new manager, for each test and calls Dispose after it, while the fixture and its agent
 * are shared by the whole class. Requests come from SnmpdFixture.Request, and Values checks the
 * error number before flattening the returned OIDs into strings.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ValteMex.Common.Snmp;
using ValteMex.Net.SNMP;
using ValteMex.TestSupport;
using Xunit;

namespace ValteMex.Common.Tests
{
    public class SnmpManagerTests : IClassFixture<SnmpdFixture>, IDisposable
    {
        /// <summary>
        /// The ifDescr column of the standard interfaces table; its rows are the interface names.
        /// </summary>
        private const string IfDescr = "1.3.6.1.2.1.2.2.1.2";
        /// <summary>
        /// A writable integer scalar of the agent, used by the Set test.
        /// </summary>
        private const string NsCacheDefaultTimeout = "1.3.6.1.4.1.8072.1.5.1.0";
        private readonly SNMPManager manager = new SNMPManager();

        public void Dispose()
        {
            manager.Dispose();
        }

        /// <summary>
        /// Builds a v3 Get: the fixture request gets an empty community, which v3 does not use, and
        /// a new session handle carries the user, the authentication and privacy types, and their
        /// passwords.
        /// </summary>
        private static SNMPRequest V3(string user, SNMPAuth auth, string authPassword, SNMPPriv priv, string privPassword, params string[] oids)
        {
            SNMPRequest request = SnmpdFixture.Request(3, "", SNMPQueryType.Get, oids);
            request.SessionHandle = new CV3SessionHandle();
            request.SessionHandle.Username = user;
            request.SessionHandle.AuthType = auth;
            request.SessionHandle.AuthPassword = authPassword;
            request.SessionHandle.EncryptionType = priv;
            request.SessionHandle.EncryptionPassword = privPassword;
            return request;
        }

        private static string[] Values(SNMPResponse response)
        {
            // Asserting success first makes a failed query report its error number rather than a
            // value mismatch.
            Assert.Equal(0u, response.ErrorNumber);
            List<string> values = new List<string>();
            // Values keep the order of response.OIDs, which the tests compare against the order
            // the OIDs were requested in.
            foreach (COID oid in response.OIDs)
                values.Add(oid.Value);
            return values.ToArray();
        }

        [Fact]
        public void V2cGetReadsTheConfiguredSystemValues()
        {
            SNMPResponse response = manager.Query(SnmpdFixture.Request(2, "public", SNMPQueryType.Get,
                SnmpdFixture.SysName, SnmpdFixture.SysLocation, SnmpdFixture.SysContact));

            Assert.Equal(new[] { "ValteMexTestAgent", "ValteMex test rack", "noc@valtemex.test" }, Values(response));
            Assert.Equal(SNMPValueType.OctetString, response.OIDs[0].ValueType);
        }

        [Fact]
        public void V1GetNextReturnsTheFollowingOid()
        {
            // GetNext from the sysName object, without its instance suffix, must land on the first
            // instance under it, the fixture's SysName OID.
            SNMPResponse response = manager.Query(SnmpdFixture.Request(1, "public", SNMPQueryType.GetNext, "1.3.6.1.2.1.1.5"));

            Assert.Equal(new[] { "ValteMexTestAgent" }, Values(response));
            Assert.Equal(SnmpdFixture.SysName, response.OIDs[0].OID);
        }

        [Fact]
        public void V2cGetAcceptsAnOidWithALeadingDot()
        {
            SNMPResponse response = manager.Query(SnmpdFixture.Request(2, "public", SNMPQueryType.Get, "." + SnmpdFixture.SysName));

            Assert.Equal(new[] { "ValteMexTestAgent" }, Values(response));
        }

        [Fact]
        public void V1GetOfAMissingOidReportsNoSuchName()
        {
            // v1 has no per-varbind exceptions, so an unknown instance shows up as the noSuchName
            // error of the whole response.
            SNMPResponse response = manager.Query(SnmpdFixture.Request(1, "public", SNMPQueryType.Get, "1.3.6.1.2.1.1.99.0"));

            Assert.Equal((uint)ErrorCode.ERROR_CODE_NO_SUCH_NAME, response.ErrorNumber);
        }

        [Fact]
        public void V2cGetBulkReturnsMaxRepsValuesOfTheSystemGroup()
        {
            SNMPRequest request = SnmpdFixture.Request(2, "public", SNMPQueryType.GetBulk, "1.3.6.1.2.1.1");
            // MaxReps caps how many varbinds the agent returns after the start OID.
            request.MaxReps = 7;

            SNMPResponse response = manager.Query(request);

            Assert.Equal(7, Values(response).Length);
            // Entries follow the system group in order: sysDescr.0 first, then sysObjectID.0, then
            // sysUpTime.0 at index 2 as TimeTicks.
            Assert.Equal("1.3.6.1.2.1.1.1.0", response.OIDs[0].OID);
            Assert.Equal(SNMPValueType.OID_TYPE_TIMETICKS, response.OIDs[2].ValueType);
            Assert.True(response.OIDs[2].NumberValue > 0);
        }

        [Fact]
        public void SyncWalkDeliversEachRowOfIfDescrToTheCallback()
        {
            List<string> rows = new List<string>();
            SNMPRequest request = SnmpdFixture.Request(2, "public", SNMPQueryType.Walk, IfDescr);
            // The walk delivers results a page at a time to this callback; the prefix check keeps
            // only rows inside the column, so a value past its end is not counted.
            request.SetCallbackDelegate(page =>
            {
                foreach (COID oid in page.OIDs)
                    if (oid.OID.StartsWith(IfDescr + "."))
                        rows.Add(oid.Value);
            });

            // The synchronous Query returns only after the walk has finished, so rows is complete
            // here.
            SNMPResponse response = manager.Query(request);

            Assert.Equal(0u, response.ErrorNumber);
            Assert.Contains("lo", rows);
        }

        [Fact]
        public void V2cSetChangesTheAgentsCacheTimeout()
        {
            // Writes use the read-write community; the read-back below uses the read-only one.
            SNMPRequest set = SnmpdFixture.Request(2, "private", SNMPQueryType.Set);
            set.OIDs.Add(NsCacheDefaultTimeout, "7", SNMPValueType.Integer);

            SNMPResponse response = manager.Query(set);
            decimal readBack = manager.Query(SnmpdFixture.Request(2, "public", SNMPQueryType.Get, NsCacheDefaultTimeout)).OIDs[0].NumberValue;
            // 5 is written back before any assertion runs, so a failing assertion cannot skip the
            // reset.
            set.OIDs.Clear();
            set.OIDs.Add(NsCacheDefaultTimeout, "5", SNMPValueType.Integer);
            manager.Query(set);

            Assert.Equal(0u, response.ErrorNumber);
            Assert.Equal(7m, readBack);
        }

        /// <summary>
        /// Each row pairs a user configured on the agent with its authentication and privacy types;
        /// all rows share the same two passwords.
        /// </summary>
        [Theory]
        [InlineData("v3user", SNMPAuth.SHA1, SNMPPriv.AES)]
        [InlineData("v3md5", SNMPAuth.MD5, SNMPPriv.DES)]
        [InlineData("v3aes256", SNMPAuth.SHA1, SNMPPriv.AES256)]
        public void V3AuthPrivGetReadsSysName(string user, SNMPAuth auth, SNMPPriv priv)
        {
            SNMPResponse response = manager.Query(V3(user, auth, "v3authpass", priv, "v3privpass", SnmpdFixture.SysName));

            Assert.Equal(new[] { "ValteMexTestAgent" }, Values(response));
        }

        [Fact]
        public void V3WithAWrongPasswordFailsWithTheAgentsReport()
        {
            SNMPResponse response = manager.Query(V3("v3user", SNMPAuth.SHA1, "wrongpassword", SNMPPriv.AES, "v3privpass", SnmpdFixture.SysName));

            // With a wrong authentication password the agent answers with a report, which maps to
            // the wrong-digests error code rather than a timeout.
            Assert.Equal((uint)ErrorCode.ERROR_CODE_SNMPV3_WRONG_DIGESTS, response.ErrorNumber);
        }

        [Fact]
        public void BeginQueryCallsTheReplyInterface()
        {
            Reply reply = new Reply();
            SNMPRequest request = SnmpdFixture.Request(2, "public", SNMPQueryType.Get, SnmpdFixture.SysLocation);
            // On completion the response goes to the Reply object's OnSNMPReply instead of being
            // returned.
            request.SetCallbackObject(reply);
            int errorNumber;
            string errorDescription;

            // BeginQuery returns true once the request is sent; the reply arrives later on another
            // thread, so the test waits on Done.
            Assert.True(manager.BeginQuery(request, false, out errorNumber, out errorDescription));

            Assert.True(reply.Done.Wait(TimeSpan.FromSeconds(5)));
            Assert.Equal(new[] { "ValteMex test rack" }, Values(reply.Response));
        }

        [Fact]
        public async Task QueryAsyncOfAV3RequestCompletesWithTheValue()
        {
            SNMPResponse response = await manager.QueryAsync(V3("v3user", SNMPAuth.SHA1, "v3authpass", SNMPPriv.AES, "v3privpass", SnmpdFixture.SysContact));

            Assert.Equal(new[] { "noc@valtemex.test" }, Values(response));
        }

        [Fact]
        public void QueryToAClosedPortTimesOutAfterItsRetries()
        {
            SNMPRequest request = SnmpdFixture.Request(2, "public", SNMPQueryType.Get, SnmpdFixture.SysName);
            // Nothing answers on this port, so the query can only end by timing out.
            request.TargetPort = 16199;
            request.Timeout = TimeSpan.FromMilliseconds(300);

            SNMPResponse response = manager.Query(request);

            Assert.Equal((uint)ErrorCode.ERROR_CODE_TIMEOUT, response.ErrorNumber);
        }

        [Fact]
        public void CancelReleasesAWaitingQuery()
        {
            SNMPRequest request = SnmpdFixture.Request(2, "public", SNMPQueryType.Get, SnmpdFixture.SysName);
            request.TargetPort = 16199;
            // The 20-second timeout is far longer than the 5-second wait below, so only Cancel can
            // end the query in time.
            request.Timeout = TimeSpan.FromSeconds(20);
            Task<SNMPResponse> query = Task.Run(() => manager.Query(request));
            // Gives the background query time to send its request and start waiting before it is
            // cancelled.
            Thread.Sleep(300);

            // Cancel is called on the manager, not the request, and must still release the query
            // blocked inside it.
            manager.Cancel();

            Assert.True(query.Wait(TimeSpan.FromSeconds(5)));
            Assert.Equal((uint)ErrorCode.ERROR_CODE_REQUEST_WAS_CANCELLED, query.Result.ErrorNumber);
        }

        /// <summary>
        /// Receives the BeginQuery reply: it stores the response and signals the waiting test.
        /// </summary>
        private class Reply : ISNMPReply
        {
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
            public SNMPResponse Response;

            public void OnSNMPReply(SNMPResponse response)
            {
                // The response is stored before Set, so a thread released by Done sees it.
                Response = response;
                Done.Set();
            }
        }
    }
}
