/*
 * Data access for the DiscoveredVolumes table, always scoped to one discovery profile. It reads a
 * profile's volumes into DiscoveredVolume objects, bulk-inserts a list of volumes tagged with a
 * profile id, and deletes every row of a profile. The table name comes from one static field and
 * is formatted into each SQL text. The profile id is always passed as a SQL parameter. Insert
 * builds an in-memory DataTable and hands it to SqlHelper's bulk copy.
 */
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Common.Snmp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;


namespace ValteMex.Orion.Core.DiscoveryPlugin.DAL
{
    public class DiscoveredVolumesDAL
    {
        /// <summary>
        /// Used both as the {0} substitution in the SQL templates and as the bulk copy destination,
        /// so changing it retargets every method.
        /// </summary>
        static private string TableName = "DiscoveredVolumes";

        public List<DiscoveredVolume> GetDiscoveredVolumesByProfile(int profileId)
        {
            // Zero and negative ids are rejected with a general Exception before any query runs.
            if (profileId <= 0)
                throw new Exception(string.Format("invalid profile id {0}", profileId));

            const string sqlTemplate = @"SELECT [DiscoveredNodeID]
        ,[VolumeIndex]
        ,[VolumeType]
        ,[VolumeDescription]
  FROM [dbo].[{0}]
WHERE [ProfileID] = @ProfileID";
            // Only the table name is spliced into the text; the profile id stays a parameter.
            string query = string.Format(sqlTemplate, TableName);

            var result = new List<DiscoveredVolume>();

            using (var command = SqlHelper.GetTextCommand(query))
            {
                command.Parameters.Add(new SqlParameter("@ProfileID", profileId));

                using (var r = SqlHelper.ExecuteReader(command))
                {
                    while (r.Read())
                    {
                        // Ordinals follow the SELECT order: 0 node id, 1 index, 2 type cast to the
                        // VolumeType enum, 3 description, where a NULL description becomes null.
                        result.Add(
                            new DiscoveredVolume
                            {
                                DiscoveredNodeID = r.GetInt32(0),
                                VolumeIndex = r.GetInt32(1),
                                VolumeType = (VolumeType)r.GetInt32(2),
                                VolumeDescription = r.IsDBNull(3) ? null : r.GetString(3)
                            }
                     );
                    }
                }
            }

            return result;

        }

        public void InsertDiscoveredVolumes(List<DiscoveredVolume> volumes,
                                                      int profileId)
        {
            if (volumes == null)
                throw new ArgumentNullException("volumes");

            // An empty list returns without opening a connection; a null list throws before this
            // check.
            if (volumes.Count == 0)
                return;

            //Prepare Data table
            var table = GetInsertTable(volumes, profileId);
            // Each volume becomes one row carrying profileId, so the batch can later be read or
            // deleted by profile.
            SqlHelper.ExecuteBulkCopy(TableName, table);
        }

        public void DeleteDiscoveredVolumes(int profileId)
        {
            if (profileId <= 0)
                throw new Exception(string.Format("invalid profile id {0}", profileId));

            // Removes every volume row of the profile in one statement; nothing else filters the
            // delete.
            const string deleteQuery = @"DELETE [dbo].[{0}] FROM [dbo].[{0}] WHERE [ProfileID] = @ProfileID";

            var query = string.Format(deleteQuery, TableName);

            using (var command = SqlHelper.GetTextCommand(query))
            {
                command.Parameters.Add(new SqlParameter("@ProfileID", profileId));
                SqlHelper.ExecuteNonQuery(command);
            }
        }

        private DataTable GetInsertTable(List<DiscoveredVolume> volumes, int profileId)
        {
            if (volumes == null)
                throw new ArgumentNullException("volumes");


            // The columns are added in the destination table's field order (profile, node, index,
            // type, description), and the values in each row below follow the same order.
            var result = new DataTable();
            result.Columns.Add("ProfileID", typeof(int));
            result.Columns.Add("DiscoveredNodeID", typeof(int));
            result.Columns.Add("VolumeIndex", typeof(int));
            result.Columns.Add("VolumeType", typeof(int));
            result.Columns.Add("VolumeDescription", typeof(string));

            foreach (var volume in volumes)
            {
                // The VolumeType enum value is placed into the int column and the description may
                // be null.
                result.Rows.Add(
                    new object[]
                    {
                        profileId, 
                        volume.DiscoveredNodeID, 
                        volume.VolumeIndex, 
                        volume.VolumeType, 
                        volume.VolumeDescription
                    }
                 );
            }

            return result;
        }
    }
}
