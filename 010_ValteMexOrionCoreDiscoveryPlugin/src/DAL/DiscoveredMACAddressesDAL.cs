/*
 * Stores the MAC addresses found for discovered nodes, keyed by discovery profile, in the
 * DiscoveredMACAddresses table. Reads use a parameterized SELECT for one profile. Writes bulk copy
 * an in-memory DataTable built by GetInsertTable. Deletes remove every row of a profile at once.
 * The class keeps no state beyond the table name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Models.DiscoveredObjects;

namespace ValteMex.Orion.Core.DiscoveryPlugin.DAL
{
    public class DiscoveredMACAddressesDAL
    {
        /// <summary>
        /// Formatted into the SQL text because a table name cannot be passed as a query parameter.
        /// </summary>
        private static string TableName = "DiscoveredMACAddresses";

        public List<DiscoveredMACAddress> GetDiscoveredMACAddressesByProfile(int profileId)
        {
            var query = string.Format(@"SELECT [DiscoveredNodeID]
        ,[MACAddress]
  FROM [dbo].[{0}]
WHERE [ProfileID] = @ProfileID", TableName);

            var valueCollection = new List<DiscoveredMACAddress>();
            using (var cmd = SqlHelper.GetTextCommand(query))
            {
                cmd.Parameters.Add(new SqlParameter("@ProfileID", profileId));
                using (var reader = SqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // A NULL MACAddress column yields a null string, so callers can get
                        // entries that have a node ID but no address.
                        valueCollection.Add(new DiscoveredMACAddress()
                        {
                            DiscoveredNodeID = reader.GetInt32(0),
                            MACAddress = reader.IsDBNull(1) ? null : reader.GetString(1),
                        });
                    }
                }
            }
            return valueCollection;
        }

        public void InsertDiscoveredMACAddresses(ICollection<DiscoveredMACAddress> macAddresses, int profileId)
        {
            if (macAddresses == null) throw new ArgumentNullException("macAddresses");
            // An empty collection returns before any database call, so no bulk copy is attempted
            // with zero rows.
            if (macAddresses.Count == 0) return;
            
            var insert = GetInsertTable(macAddresses, profileId);
            
            SqlHelper.ExecuteBulkCopy(TableName, insert);
        }

        public void DeleteDiscoveredMACAddresses(int profileId)
        {
            var query = string.Format(@"DELETE FROM [dbo].[{0}] WHERE [ProfileID] = @ProfileID", TableName);
            using (var cmd = SqlHelper.GetTextCommand(query))
            {
                cmd.Parameters.Add(new SqlParameter("@ProfileID", profileId));
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Rows are laid out as ProfileID, DiscoveredNodeID, MACAddress, and every row gets the
        /// same profileId; e.g. two addresses stored under profile 7 give rows (7, nodeA, macA) and
        /// (7, nodeB, macB).
        /// </summary>
        private DataTable GetInsertTable(IEnumerable<DiscoveredMACAddress> macAddresses, int profileId)
        {
            var insert = new DataTable();

            insert.Columns.Add("ProfileID", typeof(int));
            insert.Columns.Add("DiscoveredNodeID", typeof(int));
            insert.Columns.Add("MACAddress", typeof(string));

            foreach (var maca in macAddresses)
            {
                insert.Rows.Add(profileId,
                                maca.DiscoveredNodeID,
                                maca.MACAddress);
            }
            return insert;
        }

    }
}
