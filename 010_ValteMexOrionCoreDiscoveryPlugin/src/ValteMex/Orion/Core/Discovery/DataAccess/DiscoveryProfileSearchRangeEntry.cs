/*
 * Loads a profile's address ranges, one entry per row, each with its start and end address as
 * text.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Discovery.DataAccess
{
    /// <summary>
    /// One address range of a profile.
    /// </summary>
    public class DiscoveryProfileSearchRangeEntry
    {
        public int ProfileID { get; set; }

        public string StartAddress { get; set; }

        public string EndAddress { get; set; }

        public static ICollection<DiscoveryProfileSearchRangeEntry> GetSearchRangesByProfile(int profileId)
        {
            var entries = new List<DiscoveryProfileSearchRangeEntry>();
            // There is no ORDER BY, so the list order is whatever the database returns.
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT [StartAddress], [EndAddress] FROM [dbo].[DiscoveryProfileSearchRanges] WHERE [ProfileID] = @ProfileID"))
            {
                cmd.Parameters.AddWithValue("@ProfileID", profileId);
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // Start and end are read by position in the selected order. ProfileID
                        // comes from the argument.
                        entries.Add(new DiscoveryProfileSearchRangeEntry { ProfileID = profileId, StartAddress = reader.GetString(0), EndAddress = reader.GetString(1) });
                    }
                }
            }
            return entries;
        }
    }
}
