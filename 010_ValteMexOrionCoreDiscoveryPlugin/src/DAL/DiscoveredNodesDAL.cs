/*
 * Reads, bulk-inserts and deletes the rows of the discovered-nodes table for one discovery
 * profile. Every statement and the bulk-copy target take the table name from TableName, and every
 * operation is scoped by ProfileID. InsertDiscoveredNodes stamps the profile id on each node and
 * then has GetInsertTable turn the list into a DataTable for SqlHelper.ExecuteBulkCopy.
 * GetDiscoveredNodesByProfile maps each selected row back into a DiscoveredNode by column
 * position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.DiscoveredObjects;

namespace ValteMex.Orion.Core.DiscoveryPlugin.DAL
{
	/// <summary>
	///Allows retrieving and saving <see cref="DiscoveredNode"/>
	/// </summary>
	public class DiscoveredNodesDAL
	{
		/// <summary>
		/// Every query, the delete and the bulk-copy destination are built from this value, so
		/// changing it redirects all of them at once.
		/// </summary>
		public static string TableName = "DiscoveredNodes";

		/// <summary>
		/// Gets the <see cref="DiscoveredNode"/> list discovered by given profile.
		/// </summary>
		/// <param name="profileId">The profile id.</param>
		public List<DiscoveredNode> GetDiscoveredNodesByProfile(int profileId)
		{
			// Zero or negative ids are rejected with a plain Exception before any command is
			// created.
			if (profileId <= 0)
			{
				throw new Exception(string.Format("invalid profile id {0}", profileId));
			}

			// The reader reads these columns by position 0 to 14, so adding or reordering a column
			// here means changing the matching GetXxx indices below. ProfileID is not selected; it
			// is filled from the argument.
			var query = string.Format(@"SELECT [NodeID]
		,[IPAddress]
        ,[SnmpVersion]
        ,[SubType]
        ,[CredentialID]
		,[Hostname]
		,[DNS]
		,[SysObjectID]
		,[Vendor]
		,[VendorIcon]
		,[MachineType]
        ,[SysDescription]
        ,[SysName]
        ,[Location]
        ,[Contact]
FROM [dbo].[{0}]
WHERE ProfileID = @ProfileID", TableName);

			var discoveredVolumes = new List<DiscoveredNode>();

			using (var cmd = SqlHelper.GetTextCommand(query))
			{
				cmd.Parameters.Add(new SqlParameter("@ProfileID", profileId));

				using (var reader = SqlHelper.ExecuteReader(cmd))
				{
					while (reader.Read())
					{
						// Columns 0 to 3 are read without a null check, so a NULL there throws.
						// IPAddress.Parse throws on a stored string that is not a valid address.
						// The SnmpVersion and SubType integers are cast to their enums without a
						// range check. Columns 4 to 14 map DBNull to null.
						var discoveredVolume = new DiscoveredNode()
						{
							ProfileID = profileId,
							NodeID = reader.GetInt32(0),
							IP = IPAddress.Parse(reader.GetString(1)),
							SnmpVersion = (SNMPVersion)reader.GetInt32(2),
							SubType = (Core.Models.Enums.DiscoveredNodeSubType)reader.GetInt32(3),
							CredentialId = reader.IsDBNull(4) ? (int?)null : reader.GetInt32(4),
							HostName = reader.IsDBNull(5) ? null : reader.GetString(5),
							DNS = reader.IsDBNull(6) ? null : reader.GetString(6),
							SysObjectId = reader.IsDBNull(7) ? null : reader.GetString(7),
							Vendor = reader.IsDBNull(8) ? null : reader.GetString(8),
							VendorIcon = reader.IsDBNull(9) ? null : reader.GetString(9),
							MachineType = reader.IsDBNull(10) ? null : reader.GetString(10),
							SysDescription = reader.IsDBNull(11) ? null : reader.GetString(11),
							SysName = reader.IsDBNull(12) ? null : reader.GetString(12),
							Location = reader.IsDBNull(13) ? null : reader.GetString(13),
							Contact = reader.IsDBNull(14) ? null : reader.GetString(14)
						};

						discoveredVolumes.Add(discoveredVolume);
					}
				}
			}

			return discoveredVolumes;
		}

		/// <summary>
		/// Inserts the discovered nodes into DiscoveredNodes table.
		/// </summary>
		/// <param name="nodes">The <see cref="DiscoveredNode"/> list to insert.</param>
		/// <param name="profileId">The profile id.</param>
		public void InsertDiscoveredNodes(List<DiscoveredNode> nodes, int profileId)
		{
			// A null list is an error, but an empty list returns at once with no database call.
			if (nodes == null)
			{
				throw new ArgumentNullException("nodes");
			}

			if (nodes.Count == 0)
				return;

			// This overwrites ProfileID on the caller's own node objects. It must run before
			// GetInsertTable, which reads node.ProfileID into each row.
			nodes.ForEach(n => n.ProfileID = profileId);

			var dt = GetInsertTable(nodes);
			SqlHelper.ExecuteBulkCopy(TableName, dt);
		}


		/// <summary>
		/// Deletes the discovered nodes form DiscoveredNodes table.
		/// </summary>
		/// <param name="profileId">The profile id.</param>
		public void DeleteDiscoveredNodes(int profileId)
		{
			if (profileId <= 0)
			{
				throw new Exception(string.Format("invalid profile id {0}", profileId));
			}

			// Removes every row of the profile in one statement; a profile with no rows simply
			// deletes nothing.
			var query = string.Format(@"DELETE FROM [dbo].[{0}] WHERE ProfileID = @ProfileID", TableName);

			using (var cmd = SqlHelper.GetTextCommand(query))
			{
				cmd.Parameters.Add(new SqlParameter("@ProfileID", profileId));
				SqlHelper.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// Creates the datatable of all needed objects for mass table import.
		/// </summary>
		private DataTable GetInsertTable(List<DiscoveredNode> nodes)
		{
			if (nodes == null)
			{
				throw new ArgumentNullException("nodes");
			}

			var dt = new DataTable();

			// The column names and order define the row layout. Each object array added below must
			// list its values in exactly this order.
			dt.Columns.Add("NodeID", typeof(int));
			dt.Columns.Add("ProfileID", typeof(int));
			dt.Columns.Add("IPAddress", typeof(string));
			// IPAddressGUID is written on insert but is not read back by
			// GetDiscoveredNodesByProfile.
			dt.Columns.Add("IPAddressGUID", typeof(System.Data.SqlTypes.SqlGuid));
			dt.Columns.Add("SnmpVersion", typeof(int));
			dt.Columns.Add("SubType", typeof(int));
			dt.Columns.Add("CredentialID", typeof(int));

			dt.Columns.Add("Hostname", typeof(string));
			dt.Columns.Add("DNS", typeof(string));
			dt.Columns.Add("SysObjectID", typeof(string));
			dt.Columns.Add("Vendor", typeof(string));
			dt.Columns.Add("VendorIcon", typeof(string));
			dt.Columns.Add("MachineType", typeof(string));
			dt.Columns.Add("SysDescription", typeof(string));
			dt.Columns.Add("SysName", typeof(string));
			dt.Columns.Add("Location", typeof(string));
			dt.Columns.Add("Contact", typeof(string));

			foreach (var node in nodes)
			{
				// A null entry, such as a missing CredentialId or HostName, takes the column's
				// default value, which for these columns is DBNull.
				dt.Rows.Add(new object[] 
				{ 
					node.NodeID, 
					node.ProfileID, 
					IPAddressHelper.ToStringIp(node.IP),
					CommonHelper.IPtoSqlGuid(node.IP),
					(int)node.SnmpVersion,
					(int)node.SubType, 
					node.CredentialId,
					node.HostName,
					node.DNS, 
					node.SysObjectId,
					node.Vendor, 
					node.VendorIcon,
					node.MachineType,
					node.SysDescription,
					node.SysName,
					node.Location,
					node.Contact,
				});
			}

			return dt;
		}
	}
}
