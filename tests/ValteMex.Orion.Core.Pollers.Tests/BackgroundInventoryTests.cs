/*
 * Checks which poller rows two background inventory plugins leave for node 5. PollersTable stands
 * in for IPollersDAL and keeps its rows in a list. Each test seeds the table, runs DoInventory,
 * then ProcessResults, and checks the rows that remain. The SNMP response-time test expects the
 * existing row to be kept and the new one added disabled. The F5 test expects no poller types for
 * this device and its existing details row to stay.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Core.Common.DALs;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime;
using ValteMex.Orion.Core.Pollers.Node.SNMP;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.TestSupport;
using Xunit;

namespace ValteMex.Orion.Pollers.Tests
{
    /// <summary>
    /// The background inventory plugins decide which poller rows to write; the rows go to the Pollers table through
    /// IPollersDAL (SQL Server in the product), kept here in a list.
    /// </summary>
    [Collection("snmpd")]
    public class BackgroundInventoryTests
    {
        private class PollersTable : IPollersDAL
        {
            public readonly List<PollerAssignment> Rows = new List<PollerAssignment>();

            public IEnumerable<PollerAssignment> GetNetObjectPollers(string netObjectType, int netObjectId, params string[] pollerTypes)
            {
                // Matches rows on object type, id and any of the given poller types. If no types
                // are passed, params gives an empty array and nothing matches. ToList copies the
                // matches, so a caller can Insert or Delete while walking them.
                return Rows.Where(r => r.NetObjectType == netObjectType && r.NetObjectID == netObjectId && pollerTypes.Contains(r.PollerType)).ToList();
            }

            public void Insert(PollerAssignment poller)
            {
                Rows.Add(poller);
            }

            public void Delete(string netObjectType, int netObjectId, string[] pollerTypes)
            {
                // Removes every row that matches the type, the id and any listed poller type, so
                // an empty array removes nothing.
                Rows.RemoveAll(r => r.NetObjectType == netObjectType && r.NetObjectID == netObjectId && pollerTypes.Contains(r.PollerType));
            }
        }

        /// <summary>
        /// Both tests share this node. ID 5 matches the rows they seed, and the SNMP settings point
        /// at the snmpd fixture on loopback.
        /// </summary>
        private static readonly Node Node = new Node { ID = 5, IpAddress = "127.0.0.1", SNMPPort = SnmpdFixture.Port, SNMPVersion = Core.Models.Credentials.SNMPVersion.SNMP2c };

        [Fact]
        public void SnmpStatusPollersAreAddedDisabledNextToExistingOnes()
        {
            var table = new PollersTable();
            table.Insert(new PollerAssignment("N", 5, "N.Status.SNMP.Native") { Enabled = true });
            var plugin = new NodeResponseTimeSnmpInventory(table);

            var result = plugin.DoInventory(null, null, Node);

            Assert.True(plugin.ProcessResults(result, Node));
            Assert.True(table.Rows.Single(r => r.PollerType == "N.Status.SNMP.Native").Enabled);
            Assert.False(table.Rows.Single(r => r.PollerType == "N.ResponseTime.SNMP.Native").Enabled);
        }

        [Fact]
        public void F5DetailsPollerIsNotAssignedToOtherDevices()
        {
            var table = new PollersTable();
            table.Insert(new PollerAssignment("N", 5, NodeDetailsPoller.PollerType));
            var plugin = new F5NodeDetailsBackgroundInventory(table);
            var snmp = Collector.Snmp();

            var result = (InventoryPollersResult)plugin.DoInventory(snmp.Globals, snmp.Credential, Node);

            Assert.Equal(ResultState.Success, result.Outcome);
            // Node 5 is the loopback snmpd agent, not an F5 device, so the expected answer is
            // Success with an empty list.
            Assert.Empty(result.PollerTypes);
            Assert.True(plugin.ProcessResults(result, Node));
            // Processing an empty result must not delete the details row seeded above, so that
            // single row is all that remains.
            Assert.Equal(new[] { NodeDetailsPoller.PollerType }, table.Rows.Select(r => r.PollerType));
        }
    }
}
