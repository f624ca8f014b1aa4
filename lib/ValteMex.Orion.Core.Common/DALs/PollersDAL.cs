/*
 * Maps PollerAssignment objects to rows of the Pollers table through SqlHelper, each call on a
 * connection of its own. Reads and deletes share CreateNetObjectCommand, which builds the WHERE
 * clause for one net object plus an optional list of poller types. The two writes bind the same
 * five parameters, filling both the separate NetObjectType and NetObjectID columns and the
 * combined NetObject text. InsertUpdate exists only on the class, not on IPollersDAL.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.Common.DALs
{
    /// <summary>
    /// Reads and writes the Pollers table; every value goes in as a parameter.
    /// </summary>
    public class PollersDAL : IPollersDAL
    {
        /// <summary>
        /// One static logger is shared by every instance; the writes log at debug level before they
        /// run.
        /// </summary>
        private static readonly Log log = new Log();

        public IEnumerable<PollerAssignment> GetNetObjectPollers(string netObjectType, int netObjectId, params string[] pollerTypes)
        {
            var pollers = new List<PollerAssignment>();
            using (SqlCommand command = CreateNetObjectCommand(
                "SELECT PollerType, NetObjectType, NetObjectID, Enabled FROM Pollers", netObjectType, netObjectId, pollerTypes))
            using (IDataReader reader = SqlHelper.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    // Columns are read by name, so their order in the SELECT does not matter;
                    // Enabled is set after the constructor.
                    pollers.Add(new PollerAssignment(
                        DatabaseFunctions.GetString(reader, "NetObjectType"),
                        DatabaseFunctions.GetInt32(reader, "NetObjectID"),
                        DatabaseFunctions.GetString(reader, "PollerType"))
                    {
                        Enabled = DatabaseFunctions.GetBoolean(reader, "Enabled")
                    });
                }
            }
            // The list is fully read before the reader and its connection are disposed, so callers
            // enumerate it without a connection; no matching rows give an empty list.
            return pollers;
        }

        public void Insert(PollerAssignment poller)
        {
            log.DebugFormat("Inserting poller {0}", poller);
            using (SqlCommand command = SqlHelper.GetTextCommand(
                "INSERT INTO Pollers (PollerType, NetObject, NetObjectType, NetObjectID, Enabled) VALUES (@PollerType, @NetObject, @NetObjectType, @NetObjectID, @Enabled)"))
            {
                command.Parameters.AddWithValue("@PollerType", poller.PollerType);
                // The combined key is type, colon, ID: type V with ID 7 gives V:7.
                command.Parameters.AddWithValue("@NetObject", poller.NetObjectType + ":" + poller.NetObjectID);
                command.Parameters.AddWithValue("@NetObjectType", poller.NetObjectType);
                command.Parameters.AddWithValue("@NetObjectID", poller.NetObjectID);
                command.Parameters.AddWithValue("@Enabled", poller.Enabled);
                SqlHelper.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Sets Enabled on the net object's row of this poller type, inserting the row when there
        /// is none.
        /// </summary>
        public void InsertUpdate(PollerAssignment poller)
        {
            log.DebugFormat("Inserting or updating poller {0}", poller);
            // An existing row only gets its Enabled changed; its NetObject text and other columns
            // stay as they are.
            using (SqlCommand command = SqlHelper.GetTextCommand(
                @"IF EXISTS (SELECT * FROM Pollers WHERE NetObjectType = @NetObjectType AND NetObjectID = @NetObjectID AND PollerType = @PollerType)
  UPDATE Pollers SET Enabled = @Enabled WHERE NetObjectType = @NetObjectType AND NetObjectID = @NetObjectID AND PollerType = @PollerType
ELSE
  INSERT INTO Pollers (PollerType, NetObject, NetObjectType, NetObjectID, Enabled) VALUES (@PollerType, @NetObject, @NetObjectType, @NetObjectID, @Enabled)"))
            {
                command.Parameters.AddWithValue("@PollerType", poller.PollerType);
                command.Parameters.AddWithValue("@NetObject", poller.NetObjectType + ":" + poller.NetObjectID);
                command.Parameters.AddWithValue("@NetObjectType", poller.NetObjectType);
                command.Parameters.AddWithValue("@NetObjectID", poller.NetObjectID);
                command.Parameters.AddWithValue("@Enabled", poller.Enabled);
                SqlHelper.ExecuteNonQuery(command);
            }
        }

        public void Delete(string netObjectType, int netObjectId, params string[] pollerTypes)
        {
            log.DebugFormat("Deleting pollers {0} of {1}:{2}", string.Join(",", pollerTypes), netObjectType, netObjectId);
            // With no poller types given, the statement deletes every Pollers row of the net
            // object.
            using (SqlCommand command = CreateNetObjectCommand("DELETE FROM Pollers", netObjectType, netObjectId, pollerTypes))
            {
                SqlHelper.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Adds the net object condition and, when poller types are given, a PollerType IN list.
        /// </summary>
        private static SqlCommand CreateNetObjectCommand(string statement, string netObjectType, int netObjectId, string[] pollerTypes)
        {
            var text = statement + " WHERE NetObjectType = @NetObjectType AND NetObjectID = @NetObjectID";
            if (pollerTypes != null && pollerTypes.Length > 0)
            {
                // Only generated parameter names enter the SQL text: types {A, B} add AND
                // PollerType IN (@PollerType0, @PollerType1), and the values are bound below.
                text += " AND PollerType IN (" + string.Join(", ", pollerTypes.Select((type, i) => "@PollerType" + i)) + ")";
            }

            SqlCommand command = SqlHelper.GetTextCommand(text);
            command.Parameters.AddWithValue("@NetObjectType", netObjectType);
            command.Parameters.AddWithValue("@NetObjectID", netObjectId);
            // The null check in the condition makes a null array add no parameters, matching the
            // unfiltered statement.
            for (int i = 0; pollerTypes != null && i < pollerTypes.Length; i++)
            {
                command.Parameters.AddWithValue("@PollerType" + i, pollerTypes[i]);
            }
            // The caller owns the returned command and disposes it.
            return command;
        }
    }
}
