/*
 * Reads, bulk-inserts and deletes rows of one table of discovered pollers, keyed by profile id,
 * through SqlHelper. All three operations format the static TableName into their SQL text, so they
 * always act on the same table. Reads can be narrowed by net object type, and deletes by LIKE
 * patterns on the poller type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Models.DiscoveredObjects;

namespace ValteMex.Orion.Core.Discovery.DAL
{
    /// <summary>
    /// Allows retrieving and saving <see cref="DiscoveredPoller"/>
    /// </summary>
    public class DiscoveredPollersDAL
    {
        /// <summary>
        /// Not readonly. Any assignment changes the table used by every later query of every
        /// instance.
        /// </summary>
        public static string TableName = "DiscoveredPollers";

        public List<DiscoveredPoller> GetDiscoveredPollersByProfile(int profileId)
        {
            // A null type turns off the type filter, so pollers of every type are returned.
            return GetDiscoveredPollers(profileId, null);
        }

        /// <summary>
        /// Pollers of the profile; with a net object type, only those of that type ("N" or "V").
        /// </summary>
        public List<DiscoveredPoller> GetDiscoveredPollers(int profileId, string netObjectType)
        {
            // One statement covers both cases: a NULL @NetObjectType makes the OR true for every
            // row.
            var query = string.Format(@"SELECT [ID], [NetObjectID], [NetObjectType], [PollerType]
FROM [dbo].[{0}]
WHERE [ProfileID] = @ProfileID AND (@NetObjectType IS NULL OR [NetObjectType] = @NetObjectType)", TableName);

            var pollers = new List<DiscoveredPoller>();
            using (var cmd = SqlHelper.GetTextCommand(query))
            {
                cmd.Parameters.Add(new SqlParameter("@ProfileID", profileId));
                // The parameter type is given because a null value is sent as DBNull. The cast to
                // object lets ?? mix a string with DBNull.
                cmd.Parameters.Add(new SqlParameter("@NetObjectType", SqlDbType.VarChar) { Value = (object)netObjectType ?? DBNull.Value });
                using (var reader = SqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // Columns are read by position and must follow the SELECT order. ProfileID
                        // is taken from the argument, not from the row.
                        pollers.Add(new DiscoveredPoller
                        {
                            ID = reader.GetInt32(0),
                            ProfileID = profileId,
                            NetObjectID = reader.GetInt32(1),
                            NetObjectType = reader.GetString(2),
                            PollerType = reader.GetString(3)
                        });
                    }
                }
            }
            return pollers;
        }

        /// <summary>
        /// Every poller is stored under its own profile id; an empty list makes no database call.
        /// </summary>
        public void InsertDiscoveredPollers(List<DiscoveredPoller> pollers)
        {
            if (pollers == null) throw new ArgumentNullException("pollers");
            // An empty list returns before a DataTable is built or the database is called.
            if (pollers.Count == 0) return;

            // Only these four columns are sent, in this order, and ID is not among them. A change
            // here must still match the table that ExecuteBulkCopy writes.
            var insert = new DataTable();
            insert.Columns.Add("ProfileID", typeof(int));
            insert.Columns.Add("NetObjectID", typeof(int));
            insert.Columns.Add("NetObjectType", typeof(string));
            insert.Columns.Add("PollerType", typeof(string));

            foreach (var poller in pollers)
            {
                insert.Rows.Add(poller.ProfileID, poller.NetObjectID, poller.NetObjectType, poller.PollerType);
            }

            SqlHelper.ExecuteBulkCopy(TableName, insert);
        }

        /// <summary>
        /// Deletes the profile's pollers whose type matches one of the LIKE patterns, such as "N.%".
        /// </summary>
        public void DeleteDiscoveredPollersByProfileAndPollerTypes(int profileId, string[] pollerTypePatterns)
        {
            // An empty array would leave "AND ()" in the statement, so it is rejected before any
            // SQL is built.
            if (pollerTypePatterns == null || pollerTypePatterns.Length == 0) throw new ArgumentException("No poller types given.", "pollerTypePatterns");

            // Patterns {"N.%", "V.%"} become "([PollerType] LIKE @PollerType0 OR [PollerType] LIKE
            // @PollerType1)". Only parameter names enter the SQL text.
            var query = string.Format("DELETE FROM [dbo].[{0}] WHERE [ProfileID] = @ProfileID AND ({1})", TableName,
                string.Join(" OR ", pollerTypePatterns.Select((pattern, i) => "[PollerType] LIKE @PollerType" + i)));
            using (var cmd = SqlHelper.GetTextCommand(query))
            {
                cmd.Parameters.Add(new SqlParameter("@ProfileID", profileId));
                for (int i = 0; i < pollerTypePatterns.Length; i++)
                {
                    cmd.Parameters.Add(new SqlParameter("@PollerType" + i, pollerTypePatterns[i]));
                }
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }
    }
}
