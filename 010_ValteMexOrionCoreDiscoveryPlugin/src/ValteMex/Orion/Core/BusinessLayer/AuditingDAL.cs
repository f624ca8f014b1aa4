using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.BusinessLayer
{
    public static class AuditingDAL
    {
        /// <summary>
        /// The caption and status of a node, for the properties of an audit indication; a missing
        /// node gives an empty caption and status 0.
        /// </summary>
        public static KeyValuePair<string, int> GetNodeCaptionAndStatus(int nodeId)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT Caption, Status FROM Nodes WHERE NodeID = @NodeID"))
            {
                command.Parameters.AddWithValue("@NodeID", nodeId);
                using (IDataReader reader = SqlHelper.ExecuteReader(command))
                {
                    if (reader.Read())
                    {
                        return new KeyValuePair<string, int>(DatabaseFunctions.GetString(reader, "Caption"), Convert.ToInt32(reader["Status"]));
                    }
                }
            }
            return new KeyValuePair<string, int>(string.Empty, 0);
        }
    }
}
