using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Calculation.Features;
using ValteMex.Orion.Topology.Common.Interfaces;
using ValteMex.Orion.Topology.Common.Models;

namespace ValteMex.Orion.Topology.Calculation.ResultProcessors.Persist
{
    /// <summary>
    /// Writes calculation results to the product database (tables in Sql/TopologyCalculation.sql).
    /// Every store replaces what an earlier calculation stored of the same kind, in one
    /// transaction.
    /// </summary>
    public class TopologyResultStorage
    {
        private static readonly Log log = new Log();
        private readonly string connectionString;

        /// <summary>
        /// Each store opens its own connection from this string, and nothing stays open between
        /// calls.
        /// </summary>
        public TopologyResultStorage(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void ReplaceConnections(string layerType, IEnumerable<ITopologyConnection> connections)
        {
            // Only rows of this layer are deleted, so each connection layer can be replaced on its
            // own.
            Replace("DELETE FROM TopologyCalculatedConnections WHERE LayerType = @LayerType",
                command => command.Parameters.AddWithValue("@LayerType", layerType),
                "INSERT INTO TopologyCalculatedConnections (SourceNodeID, SourceInterfaceID, MappedNodeID, MappedInterfaceID, DataSourceNodeID, LayerType, LinkType, SrcType, DestType, SourcePort, TargetMac, SubnetCidr) " +
                "VALUES (@SourceNodeID, @SourceInterfaceID, @MappedNodeID, @MappedInterfaceID, @DataSourceNodeID, @LayerType, @LinkType, @SrcType, @DestType, @SourcePort, @TargetMac, @SubnetCidr)",
                connections,
                (command, connection) =>
                {
                    // Fields that ITopologyConnection lacks come from TopologyConnection. For any
                    // other implementation, DataSourceNodeID falls back to SourceNodeID,
                    // SourcePort to 0, and LinkType, TargetMac and SubnetCidr to NULL.
                    var full = connection as TopologyConnection;
                    command.Parameters.AddWithValue("@SourceNodeID", connection.SourceNodeID);
                    // The object cast lets ?? pick DBNull.Value. A plain null value in
                    // AddWithValue counts as a parameter that was not supplied, and the insert
                    // fails.
                    command.Parameters.AddWithValue("@SourceInterfaceID", (object)connection.SourceInterfaceID ?? DBNull.Value);
                    command.Parameters.AddWithValue("@MappedNodeID", connection.MappedNodeID);
                    command.Parameters.AddWithValue("@MappedInterfaceID", (object)connection.MappedInterfaceID ?? DBNull.Value);
                    command.Parameters.AddWithValue("@DataSourceNodeID", full == null ? connection.SourceNodeID : full.DataSourceNodeID);
                    command.Parameters.AddWithValue("@LayerType", layerType);
                    command.Parameters.AddWithValue("@LinkType", (object)full?.LinkType ?? DBNull.Value);
                    command.Parameters.AddWithValue("@SrcType", (object)connection.SrcType ?? DBNull.Value);
                    command.Parameters.AddWithValue("@DestType", (object)connection.DestType ?? DBNull.Value);
                    command.Parameters.AddWithValue("@SourcePort", full == null ? 0 : full.SourcePort);
                    command.Parameters.AddWithValue("@TargetMac", (object)full?.TargetMac ?? DBNull.Value);
                    command.Parameters.AddWithValue("@SubnetCidr", (object)full?.SubnetCidr ?? DBNull.Value);
                });
        }

        public void ReplaceNetworkSegments(IEnumerable<KeyValuePair<int, NetworkSegment>> segments)
        {
            // The delete takes no parameters and clears every stored segment.
            Replace("DELETE FROM TopologyNetworkSegments", command => { },
                "INSERT INTO TopologyNetworkSegments (NodeID, SubnetIP, SubnetMask, RangeStart, RangeEnd) VALUES (@NodeID, @SubnetIP, @SubnetMask, @RangeStart, @RangeEnd)",
                segments,
                (command, segment) =>
                {
                    // A subnet segment fills SubnetIP and SubnetMask, and any other type fills
                    // RangeStart and RangeEnd. The unused pair is NULL.
                    var isSubnet = segment.Value.Type == NetworkSegmentType.Subnet;
                    command.Parameters.AddWithValue("@NodeID", segment.Key);
                    command.Parameters.AddWithValue("@SubnetIP", isSubnet ? (object)segment.Value.Subnet.SubnetIP : DBNull.Value);
                    command.Parameters.AddWithValue("@SubnetMask", isSubnet ? (object)segment.Value.Subnet.SubnetMask : DBNull.Value);
                    command.Parameters.AddWithValue("@RangeStart", isSubnet ? DBNull.Value : (object)segment.Value.Range.Start);
                    command.Parameters.AddWithValue("@RangeEnd", isSubnet ? DBNull.Value : (object)segment.Value.Range.End);
                });
        }

        public void ReplaceVirtualizationRoles(IEnumerable<KeyValuePair<int, VirtualizationRole>> roles)
        {
            // A role with no guest addresses adds no row, so a node with only such roles does not
            // appear in the table.
            var rows = new List<Tuple<int, VirtualizationDeviceType, string>>();
            foreach (var role in roles)
            {
                foreach (var guest in role.Value.GuestAddresses)
                {
                    rows.Add(Tuple.Create(role.Key, role.Value.Type, guest));
                }
            }

            Replace("DELETE FROM TopologyVirtualizationRoles", command => { },
                "INSERT INTO TopologyVirtualizationRoles (NodeID, RoleType, GuestIPAddress) VALUES (@NodeID, @RoleType, @GuestIPAddress)",
                rows,
                (command, row) =>
                {
                    command.Parameters.AddWithValue("@NodeID", row.Item1);
                    // Stored by enum member name, not by its numeric value.
                    command.Parameters.AddWithValue("@RoleType", row.Item2.ToString());
                    command.Parameters.AddWithValue("@GuestIPAddress", row.Item3);
                });
        }

        public void ReplaceCalculationNodes(IEnumerable<Tuple<int, int, string>> nodes)
        {
            Replace("DELETE FROM TopologyCalculationNodes", command => { },
                "INSERT INTO TopologyCalculationNodes (NodeID, CalculationNodeID, SysName) VALUES (@NodeID, @CalculationNodeID, @SysName)",
                nodes,
                (command, node) =>
                {
                    command.Parameters.AddWithValue("@NodeID", node.Item1);
                    command.Parameters.AddWithValue("@CalculationNodeID", node.Item2);
                    // A node without a Sysname stores NULL.
                    command.Parameters.AddWithValue("@SysName", (object)node.Item3 ?? DBNull.Value);
                });
        }

        /// <summary>
        /// The delete and all inserts share one transaction. If any step throws, the uncommitted
        /// transaction is rolled back on dispose and the earlier rows stay. An empty rows sequence
        /// still deletes and commits, which leaves the table or layer empty.
        /// </summary>
        private void Replace<T>(string deleteSql, Action<SqlCommand> deleteParameters, string insertSql, IEnumerable<T> rows, Action<SqlCommand, T> rowParameters)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    using (var delete = new SqlCommand(deleteSql, connection, transaction))
                    {
                        deleteParameters(delete);
                        delete.ExecuteNonQuery();
                    }

                    int count = 0;
                    foreach (var row in rows)
                    {
                        // One command and one server round trip per row.
                        using (var insert = new SqlCommand(insertSql, connection, transaction))
                        {
                            rowParameters(insert, row);
                            insert.ExecuteNonQuery();
                        }
                        count++;
                    }

                    transaction.Commit();
                    // Logs the SQL up to its first '(', for example "INSERT INTO
                    // TopologyCalculationNodes ". Every insert here contains '(', so the Substring
                    // length is valid.
                    log.InfoFormat("Stored {0} rows: {1}", count, insertSql.Substring(0, insertSql.IndexOf('(')));
                }
            }
        }
    }
}
