/*
 * Reads poller assignments from the Pollers table for one node in a single query. Each row becomes
 * a PollerAssignment carrying its net object type, id, poller type and enabled flag.
 */
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.BusinessLayer.DAL
{
    public static class PollerDAL
    {
        /// <summary>
        /// The pollers of the node and, when asked, of its interfaces.
        /// </summary>
        public static Common.Models.Pollers GetAllPollersForNode(int nodeId, bool includeInterfaces)
        {
            var pollers = new Common.Models.Pollers();
            // Rows with NetObjectType 'N' belong to the node itself. When @IncludeInterfaces is
            // set, 'I' rows whose id is one of the node's interfaces are added too. Rows of any
            // other type, such as the volume pollers 'V', are not returned.
            using (SqlCommand command = SqlHelper.GetTextCommand(@"SELECT PollerType, NetObjectType, NetObjectID, Enabled FROM Pollers
WHERE (NetObjectType = 'N' AND NetObjectID = @NodeID)
  OR (@IncludeInterfaces = 1 AND NetObjectType = 'I' AND NetObjectID IN (SELECT InterfaceID FROM Interfaces WHERE NodeID = @NodeID))"))
            {
                command.Parameters.AddWithValue("@NodeID", nodeId);
                // The bool is sent as a bit, so false makes the interface branch match no rows.
                command.Parameters.AddWithValue("@IncludeInterfaces", includeInterfaces);
                using (IDataReader reader = SqlHelper.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        pollers.Add(new PollerAssignment(
                            DatabaseFunctions.GetString(reader, "NetObjectType"),
                            DatabaseFunctions.GetInt32(reader, "NetObjectID"),
                            DatabaseFunctions.GetString(reader, "PollerType"))
                        {
                            Enabled = DatabaseFunctions.GetBoolean(reader, "Enabled")
                        });
                    }
                }
            }
            return pollers;
        }
    }
}
