/*
 * Stores and loads VLAN data found during discovery, keyed by discovery profile, in two tables.
 * One table holds VLANs per node, and the other maps interfaces to VLANs. The read method fetches
 * both tables in one two-statement batch and folds the rows into one DiscoveredVLANs per node ID.
 * The insert method bulk-copies each table from an in-memory DataTable, and the delete method
 * clears both tables for a profile in one batch. Profile IDs go through a SQL parameter, while
 * table names are formatted into the query text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ValteMex.Orion.Common;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.Orion.Core.DiscoveryPlugin.DAL
{
    public class DiscoveredVlansDAL : IDiscoveredVlansDAL
    {
        /// <summary>
        /// These table names are spliced into the SQL text with string.Format, so they must stay
        /// plain identifiers.
        /// </summary>
        static string VlanTableName = "DiscoveredNodeVlans";
        static string PortMapTableName = "DiscoveredNodePortMaps";

        public List<DiscoveredVLANs> GetDiscoveredVlansByProfile(int profileId)
        {
            // Zero and negative IDs are rejected before any database call.
            if (profileId <= 0)
                throw new Exception(string.Format("invalid profile id {0}", profileId));

            List<DiscoveredVLANs> ret = new List<DiscoveredVLANs>();
            // The two SELECTs in one command share the @ProfileID parameter. The reader returns
            // the VLAN set first and the port-map set second.
            string query = string.Format("SELECT [DiscoveredNodeID]\r\n" +
                                                "      ,[VlanId]\r\n" +
                                                "      ,[VlanName]\r\n" +
                                                "  FROM [dbo].[{0}]\r\n" +
                                                "WHERE [ProfileID] = @ProfileID;\r\n" +
                                                "SELECT [DiscoveredNodeID]\r\n" +
                                                "      ,[IfIndex]\r\n" +
                                                "      ,[VlanId]\r\n" +
                                                "      ,[PortType]\r\n" +
                                                "  FROM [dbo].[{1}]\r\n" +
                                                "WHERE [ProfileID] = @ProfileID",
                                                VlanTableName, PortMapTableName);

            using (SqlCommand sqlCommand = SqlHelper.GetTextCommand(query))
            {
                sqlCommand.Parameters.Add(new SqlParameter("@ProfileID", profileId));

                using (IDataReader reader = SqlHelper.ExecuteReader(sqlCommand))
                {
                    DiscoveredVLANs discoveredVlan;
                    while (reader.Read())
                    {
                        int nodeId = reader.GetInt32(0);
                        // A linear search runs for each row, so grouping costs about rows times
                        // nodes. Nodes keep the order in which they are first seen.
                        discoveredVlan = ret.Find(p => p.ParentNodeId == nodeId);
                        if (discoveredVlan == null)
                        {
                            //no items in List, create new item
                            discoveredVlan = new DiscoveredVLANs() { ParentNodeId = nodeId };
                            ret.Add(discoveredVlan);
                        }

                        // Columns are read by ordinal. A NULL name becomes null, while a NULL
                        // VlanId makes GetInt32 throw.
                        discoveredVlan.VlanItems.Add(new VLANItem()
                        {
                            Id = reader.GetInt32(1),
                            Name = reader.IsDBNull(2) ? null : reader.GetString(2)
                        });
                    }

                    //result set 2
                    if (reader.NextResult())
                    {
                        // A node that has port maps but no VLAN rows still gets an entry, with an
                        // empty VlanItems list.
                        while (reader.Read())
                        {
                            int nodeId = reader.GetInt32(0);
                            discoveredVlan = ret.Find(p => p.ParentNodeId == nodeId);
                            if (discoveredVlan == null)
                            {
                                //no items in List, create new item
                                discoveredVlan = new DiscoveredVLANs() { ParentNodeId = nodeId };
                                ret.Add(discoveredVlan);
                            }

                            // PortType is read as a single byte and cast straight to VlanPortType.
                            // A byte with no matching member gives an undefined enum value, not an
                            // error.
                            discoveredVlan.PortMapItems.Add(new PortMapItem()
                            {
                                InterfaceIndex = reader.GetInt32(1),
                                VlanId = reader.GetInt32(2),
                                PortType = (VlanPortType)reader.GetByte(3)
                            });
                        }
                    }
                }
            }

            return ret;
        }

        public void InsertDiscoveredVlans(List<DiscoveredVLANs> vlans, int profileId)
        {
            if (vlans == null)
                throw new ArgumentNullException("vlans");

            // An empty list writes nothing. profileId is not range-checked here, unlike in the
            // read and delete methods.
            if (vlans.Count == 0)
                return;

            // The table holds one row per VLAN per node, so a node with two VLANs adds two rows.
            DataTable vlanDataTable = new DataTable();
            vlanDataTable.Columns.Add("ProfileID", typeof(int));
            vlanDataTable.Columns.Add("DiscoveredNodeID", typeof(int));
            vlanDataTable.Columns.Add("VlanId", typeof(int));
            vlanDataTable.Columns.Add("VlanName", typeof(string));
            foreach (var dnVlan in vlans)
            {
                foreach (var vlan in dnVlan.VlanItems)
                {
                    vlanDataTable.Rows.Add(profileId, dnVlan.ParentNodeId, vlan.Id, vlan.Name);
                }
            }

            // The VLAN bulk copy runs as its own call before the port-map table is built.
            SqlHelper.ExecuteBulkCopy(VlanTableName, vlanDataTable);

            //PortMaps
            DataTable portsDataTable = new DataTable();
            portsDataTable.Columns.Add("ProfileID", typeof(int));
            portsDataTable.Columns.Add("DiscoveredNodeID", typeof(int));
            portsDataTable.Columns.Add("IfIndex", typeof(int));
            portsDataTable.Columns.Add("VlanId", typeof(int));
            portsDataTable.Columns.Add("PortType", typeof(byte));
            foreach (var dnPort in vlans)
            {
                foreach (var p in dnPort.PortMapItems)
                {
                    // The enum goes through int to byte to match the byte column. In C#'s default
                    // unchecked context, values above 255 are truncated.
                    portsDataTable.Rows.Add(profileId, dnPort.ParentNodeId, p.InterfaceIndex, p.VlanId, (byte)(int)p.PortType);
                }
            }

            SqlHelper.ExecuteBulkCopy(PortMapTableName, portsDataTable);
        }


        public void DeleteDiscoveredVlans(int profileId)
        {
            if (profileId <= 0)
                throw new Exception(string.Format("invalid profile id {0}", profileId));

            // Both DELETE statements go in one batch that shares the single @ProfileID parameter.
            string query = string.Format("DELETE [dbo].[{0}] FROM [dbo].[{0}] WHERE [ProfileID] = @ProfileID; \r\n" +
                                          "DELETE [dbo].[{1}] FROM [dbo].[{1}] WHERE [ProfileID] = @ProfileID",
                                          VlanTableName,PortMapTableName);

            using (SqlCommand sqlCommand = SqlHelper.GetTextCommand(query))
            {
                sqlCommand.Parameters.Add(new SqlParameter("@ProfileID", profileId));
                SqlHelper.ExecuteNonQuery(sqlCommand);
            }
        }
    }
}
