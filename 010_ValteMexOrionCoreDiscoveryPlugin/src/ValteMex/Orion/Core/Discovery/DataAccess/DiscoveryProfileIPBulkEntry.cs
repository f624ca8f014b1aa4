/*
 * Loads every host of a profile's bulk list as one entry per row.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Discovery.DataAccess
{
    /// <summary>
    /// One host (address or name) of a profile's bulk list.
    /// </summary>
    public class DiscoveryProfileIPBulkEntry
    {
        public int ProfileID { get; set; }

        public string Host { get; set; }

        public static ICollection<DiscoveryProfileIPBulkEntry> GetIPBulkByProfile(int profileId)
        {
            var entries = new List<DiscoveryProfileIPBulkEntry>();
            // There is no ORDER BY, so entries arrive in whatever order the database returns them.
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT [Host] FROM [dbo].[DiscoveryProfileIPBulk] WHERE [ProfileID] = @ProfileID"))
            {
                cmd.Parameters.AddWithValue("@ProfileID", profileId);
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // ProfileID is copied from the argument, and only the host text is read
                        // from the row.
                        entries.Add(new DiscoveryProfileIPBulkEntry { ProfileID = profileId, Host = reader.GetString(0) });
                    }
                }
            }
            return entries;
        }
    }
}
