/*
 * Loads a profile's subnets, one entry per row, each with its address and mask as text.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Discovery.DataAccess
{
    /// <summary>
    /// One subnet of a profile.
    /// </summary>
    public class DiscoveryProfileSubnetEntry
    {
        public int ProfileID { get; set; }

        public string SubnetAddress { get; set; }

        public string SubnetMask { get; set; }

        public static ICollection<DiscoveryProfileSubnetEntry> GetSubnetsByProfile(int profileId)
        {
            var entries = new List<DiscoveryProfileSubnetEntry>();
            // There is no ORDER BY, so the list order is whatever the database returns.
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT [SubnetAddress], [SubnetMask] FROM [dbo].[DiscoveryProfileSubnets] WHERE [ProfileID] = @ProfileID"))
            {
                cmd.Parameters.AddWithValue("@ProfileID", profileId);
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // Address and mask are read by position in the selected order. ProfileID
                        // comes from the argument.
                        entries.Add(new DiscoveryProfileSubnetEntry { ProfileID = profileId, SubnetAddress = reader.GetString(0), SubnetMask = reader.GetString(1) });
                    }
                }
            }
            return entries;
        }
    }
}
