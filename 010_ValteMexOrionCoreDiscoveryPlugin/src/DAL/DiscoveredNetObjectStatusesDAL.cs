/*
 * Persists per-profile import statuses of discovered objects in the DiscoveredNetObjectStatuses
 * table. Reads return one status per row, with the requested profile stamped onto each. Inserts
 * stamp the profile onto the caller's objects and bulk copy them through a DataTable built by
 * GetInsertTable. Deletes remove a profile's rows whose object type matches a LIKE pattern. Reads
 * and deletes throw on profile IDs of zero or below before any command is built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.Orion.Core.DiscoveryPlugin.DAL
{
    public class DiscoveredNetObjectStatusesDAL
    {
        /// <summary>
        /// Formatted into the SQL text, as a table name cannot be a query parameter.
        /// </summary>
        public static string TableName = "DiscoveredNetObjectStatuses";

        public List<DiscoveredNetObjectStatus> GetDiscoveredNetObjectStatusesByProfile(int profileId)
        {
            // An ID of 0 or below throws a plain Exception naming the value, before any query is
            // built.
            if (profileId <= 0) throw new Exception(string.Format("invalid profile id {0}", profileId));

            var query = string.Format(@"SELECT [DiscoveredObjectID]
        ,[DiscoveredObjectType]
        ,[ImportStatus]
        ,[ManagedNetObjectID]
FROM [dbo].[{0}]
WHERE [ProfileID] = @ProfileID", TableName);

            var discoveredNetObjectStatuses = new List<DiscoveredNetObjectStatus>();
            using (var cmd = SqlHelper.GetTextCommand(query))
            {
                cmd.Parameters.Add(new SqlParameter("@ProfileID", profileId));
                using (var reader = SqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // ImportStatus is stored as an int and cast straight to NetObjectStatus; a
                        // NULL ManagedNetObjectID becomes null rather than 0.
                        discoveredNetObjectStatuses.Add(new DiscoveredNetObjectStatus()
                        {
                            ProfileID = profileId,
                            NetObjectID = reader.GetInt32(0),
                            NetObjectType = reader.GetString(1),
                            ImportStatus = (NetObjectStatus)reader.GetInt32(2),
                            ManagedNetObjectID = reader.IsDBNull(3) ? null : (int?) reader.GetInt32(3),
                        });
                    }
                }
            }
            return discoveredNetObjectStatuses;
        }
        
        public void InsertDiscoveredNetObjectStatuses(List<DiscoveredNetObjectStatus> statuses, int profileId)
        {
            if (statuses == null) throw new ArgumentNullException("statuses");
            if (statuses.Count == 0) return;

            // This overwrites ProfileID on the caller's own objects, so after the call each item
            // carries profileId whatever it held before.
            statuses.ForEach(n => n.ProfileID = profileId);
            
            var insert = GetInsertTable(statuses);
            
            SqlHelper.ExecuteBulkCopy(TableName, insert);
        }

        public void DeleteDiscoveredNetObjectStatuses(int profileId, string netObjectType)
        {
            if (profileId <= 0) throw new Exception(string.Format("invalid profile id {0}", profileId));
            // A null or empty type throws rather than being used as a pattern.
            if (string.IsNullOrEmpty(netObjectType)) throw new Exception(string.Format("invalid netObject type {0}", netObjectType));

            // LIKE makes netObjectType a pattern: a value without % or _ matches that type only,
            // while wildcards can delete several types in one call.
            var query = string.Format(@"DELETE FROM [dbo].[{0}] WHERE [ProfileID] = @ProfileID AND [DiscoveredObjectType] LIKE @NetObjectType", TableName);
            using (var cmd = SqlHelper.GetTextCommand(query))
            {
                cmd.Parameters.Add(new SqlParameter("@ProfileID", profileId));
                cmd.Parameters.Add(new SqlParameter("@NetObjectType", netObjectType));
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Column order is ProfileID, DiscoveredObjectID, DiscoveredObjectType, ImportStatus,
        /// ManagedNetObjectID. The enum is written as its int value, which is the same int that
        /// GetDiscoveredNetObjectStatusesByProfile casts back.
        /// </summary>
        private DataTable GetInsertTable(List<DiscoveredNetObjectStatus> statuses)
        {
            if (statuses == null) throw new ArgumentNullException("statuses");

            var insert = new DataTable();

            insert.Columns.Add("ProfileID", typeof(int));
            insert.Columns.Add("DiscoveredObjectID", typeof(int));
            insert.Columns.Add("DiscoveredObjectType", typeof(string));
            insert.Columns.Add("ImportStatus", typeof(int));
            insert.Columns.Add("ManagedNetObjectID", typeof(int));

            foreach (var status in statuses)
            {
                insert.Rows.Add(status.ProfileID,
                                status.NetObjectID,
                                status.NetObjectType,
                                (int)status.ImportStatus,
                                status.ManagedNetObjectID);
            }
            return insert;
        }

    }
}
