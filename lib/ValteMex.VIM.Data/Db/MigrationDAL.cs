/*
 * Reads two per-profile discovery settings from the database, the PollEsx flag of a profile and
 * the credential ids linked to it, each through a parameterized text command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.VIM.Data.Db
{
    public class MigrationDAL : IMigrationDAL
    {
        public bool IsPollEsxEnabled(int profileId)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT PollEsx FROM DiscoveryProfiles WHERE ProfileID = @profileId"))
            {
                cmd.Parameters.Add("@profileId", SqlDbType.Int).Value = profileId;
                object value = SqlHelper.ExecuteScalar(cmd);
                // No row and a NULL column both give false; any other value goes through
                // Convert.ToBoolean.
                return value != null && value != DBNull.Value && Convert.ToBoolean(value);
            }
        }

        public IEnumerable<long> GetCredentials(int profileId)
        {
            var credentials = new List<long>();
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT CredentialID FROM VIM_DiscoveryProfileCredentials WHERE ProfileID = @profileId"))
            {
                cmd.Parameters.Add("@profileId", SqlDbType.Int).Value = profileId;
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    // Every matching row is read into the list before the reader closes, so a
                    // profile with no credentials gives an empty list, not null.
                    while (reader.Read())
                    {
                        credentials.Add(DatabaseFunctions.GetLong(reader, "CredentialID"));
                    }
                }
            }
            return credentials;
        }
    }
}
