/*
 * Loads a profile's SNMPv3 users by joining its v3 credential links to the stored users, in
 * OrderID order. Each row becomes an entry that wraps one DiscoverySNMPCredentialsV3Entry.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Discovery.DataAccess
{
    /// <summary>
    /// An SNMPv3 user of a profile with its place in the profile's order.
    /// </summary>
    public class DiscoveryProfileCredentialsV3Entry
    {
        public int ProfileID { get; set; }

        public int OrderID { get; set; }

        public DiscoverySNMPCredentialsV3Entry SNMPv3Credentials { get; set; }

        public static ICollection<DiscoveryProfileCredentialsV3Entry> GetCredentialsByProfile(int profileId)
        {
            var entries = new List<DiscoveryProfileCredentialsV3Entry>();
            // Only links with a matching user row are returned, because of the INNER JOIN. The ten
            // selected columns are read below by position, so their order must stay as listed.
            using (SqlCommand cmd = SqlHelper.GetTextCommand(@"SELECT PC.[OrderID], C.[ID], C.[UserName], C.[Context], C.[AuthenticationMethod], C.[AuthenticationPassword], C.[IsAuthPasswordHashed], C.[PrivacyMethod], C.[PrivacyPassword], C.[IsPrivacyPasswordHashed]
FROM [dbo].[DiscoveryProfileCredentialsV3] AS PC
INNER JOIN [dbo].[DiscoverySNMPCredentialsV3] AS C ON C.[ID] = PC.[CredentialID]
WHERE PC.[ProfileID] = @ProfileID
ORDER BY PC.[OrderID]"))
            {
                cmd.Parameters.AddWithValue("@ProfileID", profileId);
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // Text columns go through GetFieldOrDefault, while ids, method numbers and
                        // hashed flags are read directly. Method numbers are cast to the enums
                        // without a range check: 2 gives SHA, 4 gives AES256, and a number with no
                        // name is kept as an unnamed enum value.
                        entries.Add(new DiscoveryProfileCredentialsV3Entry
                        {
                            ProfileID = profileId,
                            OrderID = reader.GetInt32(0),
                            SNMPv3Credentials = new DiscoverySNMPCredentialsV3Entry
                            {
                                ID = reader.GetInt32(1),
                                UserName = SqlHelper.GetFieldOrDefault<string>(reader, 2),
                                Context = SqlHelper.GetFieldOrDefault<string>(reader, 3),
                                AuthenticationMethod = (DiscoverySNMPCredentialsV3Entry.AuthenticationMethods)reader.GetInt32(4),
                                AuthenticationPassword = SqlHelper.GetFieldOrDefault<string>(reader, 5),
                                IsAuthPasswordHashed = reader.GetBoolean(6),
                                PrivacyMethod = (DiscoverySNMPCredentialsV3Entry.EncryptionMethods)reader.GetInt32(7),
                                PrivacyPassword = SqlHelper.GetFieldOrDefault<string>(reader, 8),
                                IsPrivacyPasswordHashed = reader.GetBoolean(9)
                            }
                        });
                    }
                }
            }
            return entries;
        }
    }
}
