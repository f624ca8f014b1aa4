/*
 * Maps rows of VIM_Hosts to Host objects and back through three operations: a lookup by node id,
 * an insert-or-update that leaves the stored id on the passed host, and a delete by host id and
 * platform. Each method builds its own parameterized text command and runs it at once. Enum fields
 * travel as their int values in both directions, and a shared static logger records each stored
 * host.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Data.Linq
{
    /// <summary>
    /// The virtualization hosts (table VIM_Hosts) as discovery creates and removes them.
    /// </summary>
    public class HostDAL : IHostDAL
    {
        private static readonly Log log = new Log();

        public Host GetHostByNode(int nodeId)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(
                @"SELECT HostID, NodeID, HostName, ManagedObjectID, HostStatus, ManagedStatus, PollingMethod, PollingSource, Platform
                  FROM VIM_Hosts WHERE NodeID = @nodeId"))
            {
                cmd.Parameters.Add("@nodeId", SqlDbType.Int).Value = nodeId;
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    // No row for the node gives null; if several rows match, only the first is
                    // mapped.
                    if (!reader.Read())
                        return null;

                    // The status, polling and platform columns are cast straight from int to their
                    // enums, the reverse of the (int) casts used when storing.
                    return new Host
                    {
                        ID = DatabaseFunctions.GetInt32(reader, "HostID"),
                        NodeID = DatabaseFunctions.GetInt32(reader, "NodeID"),
                        HostName = DatabaseFunctions.GetString(reader, "HostName"),
                        ManagedObjectID = DatabaseFunctions.GetString(reader, "ManagedObjectID"),
                        HostStatus = (HostStatus)DatabaseFunctions.GetInt32(reader, "HostStatus"),
                        ManagedStatus = (VimManagedStatus)DatabaseFunctions.GetInt32(reader, "ManagedStatus"),
                        PollingMethod = (HostPollingMethod)DatabaseFunctions.GetInt32(reader, "PollingMethod"),
                        PollingSource = (PollingSource)DatabaseFunctions.GetInt32(reader, "PollingSource"),
                        Platform = (VirtualizationPlatform)DatabaseFunctions.GetInt32(reader, "Platform")
                    };
                }
            }
        }

        /// <summary>
        /// Updates the host with the host's ID, or inserts it when there is none and sets its new ID.
        /// </summary>
        public void InsertUpdateHost(Host host)
        {
            if (host == null)
                throw new ArgumentNullException("host");

            // A positive ID selects UPDATE, whose trailing SELECT @hostId returns that same id;
            // zero or a negative ID selects INSERT, whose SELECT CAST(SCOPE_IDENTITY() AS int)
            // returns the id the new row got in this scope. Either way the command yields one
            // scalar, which is then written back into host.ID.
            string text = host.ID > 0
                ? @"UPDATE VIM_Hosts SET NodeID = @nodeId, HostName = @hostName, ManagedObjectID = @managedObjectId, HostStatus = @hostStatus,
                      ManagedStatus = @managedStatus, PollingMethod = @pollingMethod, PollingSource = @pollingSource, Platform = @platform
                    WHERE HostID = @hostId; SELECT @hostId"
                : @"INSERT INTO VIM_Hosts (NodeID, HostName, ManagedObjectID, HostStatus, ManagedStatus, PollingMethod, PollingSource, Platform)
                    VALUES (@nodeId, @hostName, @managedObjectId, @hostStatus, @managedStatus, @pollingMethod, @pollingSource, @platform);
                    SELECT CAST(SCOPE_IDENTITY() AS int)";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(text))
            {
                cmd.Parameters.Add("@hostId", SqlDbType.Int).Value = host.ID;
                // Null references are sent as DBNull.Value so their columns get NULL.
                cmd.Parameters.Add("@nodeId", SqlDbType.Int).Value = (object)host.NodeID ?? DBNull.Value;
                cmd.Parameters.Add("@hostName", SqlDbType.NVarChar).Value = (object)host.HostName ?? DBNull.Value;
                cmd.Parameters.Add("@managedObjectId", SqlDbType.NVarChar).Value = (object)host.ManagedObjectID ?? DBNull.Value;
                cmd.Parameters.Add("@hostStatus", SqlDbType.Int).Value = (int)host.HostStatus;
                cmd.Parameters.Add("@managedStatus", SqlDbType.Int).Value = (int)host.ManagedStatus;
                cmd.Parameters.Add("@pollingMethod", SqlDbType.Int).Value = (int)host.PollingMethod;
                cmd.Parameters.Add("@pollingSource", SqlDbType.Int).Value = (int)host.PollingSource;
                cmd.Parameters.Add("@platform", SqlDbType.Int).Value = (int)host.Platform;
                // For example, a host with ID 0 is inserted and, if the table hands out 17, leaves
                // with ID 17; a host with ID 5 keeps 5, even when no row with that id exists and
                // the update changed nothing.
                host.ID = Convert.ToInt32(SqlHelper.ExecuteScalar(cmd));
            }
            log.DebugFormat("Host {0} of node {1} stored", host.ID, host.NodeID);
        }

        public void DeleteHost(int hostId, VirtualizationPlatform platform)
        {
            // Both the id and the platform must match, so a host id given with a different
            // platform deletes nothing and raises no error.
            using (SqlCommand cmd = SqlHelper.GetTextCommand("DELETE FROM VIM_Hosts WHERE HostID = @hostId AND Platform = @platform"))
            {
                cmd.Parameters.Add("@hostId", SqlDbType.Int).Value = hostId;
                cmd.Parameters.Add("@platform", SqlDbType.Int).Value = (int)platform;
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }
    }
}
