/*
 * Stores the plugin nodes that discovery found in VIM_DiscoveryPluginNodes, keyed by profile and
 * platform. Rows are read into VimDiscoveryPluginNode objects, deleted per profile and platform,
 * and saved with one INSERT per node. The IP address list travels as a single semicolon-joined
 * string, and nullable columns such as IsVMWareEsx and CredentialID map to nullable properties in
 * both directions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ValteMex.Orion.Common;
using ValteMex.VIM.Common;

namespace ValteMex.VIM.Data.Linq
{
    /// <summary>
    /// The VMware and Hyper-V nodes found by each discovery profile (table VIM_DiscoveryPluginNodes).
    /// </summary>
    public class VimDiscoveryDAL : IVimDiscoveryDAL
    {
        public IEnumerable<VimDiscoveryPluginNode> GetVimDiscoveryPluginNodes(int profileId, VirtualizationPlatform platform)
        {
            var nodes = new List<VimDiscoveryPluginNode>();
            using (SqlCommand cmd = SqlHelper.GetTextCommand(
                @"SELECT ID, ProfileID, NodeID, IsVMWareEsx, CredentialID, ServiceURIID, ParentVCenterIP, ProductName, ProductVersion, IPAddresses, Platform
                  FROM VIM_DiscoveryPluginNodes WHERE ProfileID = @profileId AND Platform = @platform"))
            {
                cmd.Parameters.Add("@profileId", SqlDbType.Int).Value = profileId;
                // The platform enum is compared as its int value, which matches how Platform is
                // stored.
                cmd.Parameters.Add("@platform", SqlDbType.Int).Value = (int)platform;
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        string addresses = DatabaseFunctions.GetString(reader, "IPAddresses");
                        // IsVMWareEsx is read with as bool?, so DBNull gives null, and
                        // CredentialID is checked against DBNull before Convert.ToInt64; both
                        // therefore keep NULL distinct from false or zero.
                        nodes.Add(new VimDiscoveryPluginNode
                        {
                            Id = DatabaseFunctions.GetInt32(reader, "ID"),
                            ProfileId = DatabaseFunctions.GetInt32(reader, "ProfileID"),
                            NodeId = DatabaseFunctions.GetInt32(reader, "NodeID"),
                            IsVMWareEsx = reader["IsVMWareEsx"] as bool?,
                            CredentialId = reader["CredentialID"] == DBNull.Value ? (long?)null : Convert.ToInt64(reader["CredentialID"]),
                            ServiceUriId = DatabaseFunctions.GetLong(reader, "ServiceURIID"),
                            ParentVCenterIp = DatabaseFunctions.GetString(reader, "ParentVCenterIP"),
                            ProductName = DatabaseFunctions.GetString(reader, "ProductName"),
                            ProductVersion = DatabaseFunctions.GetString(reader, "ProductVersion"),
                            IpAddresses = string.IsNullOrEmpty(addresses) ? new List<string>() : addresses.Split(';').ToList(),
                            Platform = DatabaseFunctions.GetInt32(reader, "Platform")
                        });
                    }
                }
            }
            return nodes;
        }

        public void DeleteVimDiscoveryPluginNodes(int profileId, VirtualizationPlatform platform)
        {
            // Removes every row of the profile for that platform; rows of the same profile under
            // the other platform stay.
            using (SqlCommand cmd = SqlHelper.GetTextCommand("DELETE FROM VIM_DiscoveryPluginNodes WHERE ProfileID = @profileId AND Platform = @platform"))
            {
                cmd.Parameters.Add("@profileId", SqlDbType.Int).Value = profileId;
                cmd.Parameters.Add("@platform", SqlDbType.Int).Value = (int)platform;
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        public void SaveVimDiscoveryPluginNodes(IEnumerable<VimDiscoveryPluginNode> nodes)
        {
            // Each node gets its own command and INSERT; the ID column is not sent, and the Id
            // property of the passed nodes is not updated.
            foreach (VimDiscoveryPluginNode node in nodes)
            {
                using (SqlCommand cmd = SqlHelper.GetTextCommand(
                    @"INSERT INTO VIM_DiscoveryPluginNodes (ProfileID, NodeID, IsVMWareEsx, CredentialID, ServiceURIID, ParentVCenterIP, ProductName, ProductVersion, IPAddresses, Platform)
                      VALUES (@profileId, @nodeId, @isVMWareEsx, @credentialId, @serviceUriId, @parentVCenterIp, @productName, @productVersion, @ipAddresses, @platform)"))
                {
                    cmd.Parameters.Add("@profileId", SqlDbType.Int).Value = node.ProfileId;
                    cmd.Parameters.Add("@nodeId", SqlDbType.Int).Value = node.NodeId;
                    // Null nullable values and null strings become DBNull.Value, so NULL is
                    // stored.
                    cmd.Parameters.Add("@isVMWareEsx", SqlDbType.Bit).Value = (object)node.IsVMWareEsx ?? DBNull.Value;
                    cmd.Parameters.Add("@credentialId", SqlDbType.BigInt).Value = (object)node.CredentialId ?? DBNull.Value;
                    cmd.Parameters.Add("@serviceUriId", SqlDbType.BigInt).Value = node.ServiceUriId;
                    cmd.Parameters.Add("@parentVCenterIp", SqlDbType.NVarChar).Value = (object)node.ParentVCenterIp ?? DBNull.Value;
                    cmd.Parameters.Add("@productName", SqlDbType.NVarChar).Value = (object)node.ProductName ?? DBNull.Value;
                    cmd.Parameters.Add("@productVersion", SqlDbType.NVarChar).Value = (object)node.ProductVersion ?? DBNull.Value;
                    // The list is joined with ';', the inverse of the split used when reading; a
                    // null list stores NULL, and an empty list stores an empty string, which
                    // reading turns into an empty list.
                    cmd.Parameters.Add("@ipAddresses", SqlDbType.NVarChar).Value = node.IpAddresses == null ? (object)DBNull.Value : string.Join(";", node.IpAddresses);
                    // Platform is already an int on the node and is stored as given.
                    cmd.Parameters.Add("@platform", SqlDbType.Int).Value = node.Platform;
                    SqlHelper.ExecuteNonQuery(cmd);
                }
            }
        }
    }
}
