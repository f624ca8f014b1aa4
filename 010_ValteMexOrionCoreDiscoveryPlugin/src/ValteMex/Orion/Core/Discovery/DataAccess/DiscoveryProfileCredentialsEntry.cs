/*
 * Loads a profile's SNMPv1/v2c communities by joining the profile's credential links to the stored
 * communities. The list comes back in the profile's OrderID order.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Discovery.DataAccess
{
    /// <summary>
    /// An SNMPv1/v2c community of a profile with its place in the profile's order.
    /// </summary>
    public class DiscoveryProfileCredentialsEntry
    {
        public int ProfileID { get; set; }

        public int OrderID { get; set; }

        public DiscoverySNMPCredentialsEntry SNMPCredentials { get; set; }

        public static ICollection<DiscoveryProfileCredentialsEntry> GetCredentialsByProfile(int profileId)
        {
            var entries = new List<DiscoveryProfileCredentialsEntry>();
            // The INNER JOIN leaves out links whose credential row is missing. ORDER BY makes the
            // list position follow OrderID.
            using (SqlCommand cmd = SqlHelper.GetTextCommand(@"SELECT PC.[OrderID], C.[ID], C.[CommunityString]
FROM [dbo].[DiscoveryProfileCredentials] AS PC
INNER JOIN [dbo].[DiscoverySNMPCredentials] AS C ON C.[ID] = PC.[CredentialID]
WHERE PC.[ProfileID] = @ProfileID
ORDER BY PC.[OrderID]"))
            {
                cmd.Parameters.AddWithValue("@ProfileID", profileId);
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // Columns are read by position as selected. ProfileID comes from the
                        // argument, and the credential's ID and community come from the joined
                        // row.
                        entries.Add(new DiscoveryProfileCredentialsEntry
                        {
                            ProfileID = profileId,
                            OrderID = reader.GetInt32(0),
                            SNMPCredentials = new DiscoverySNMPCredentialsEntry { ID = reader.GetInt32(1), CommunityString = reader.GetString(2) }
                        });
                    }
                }
            }
            return entries;
        }
    }
}
