/*
 * Reads one node row by id from the Nodes table and writes back its machine type, vendor, vendor
 * icon and, optionally, its entity type. Each call builds its own parameterized text command and
 * runs it at once, so the static logger is the only shared state. The INodeDAL members forward to
 * the static ones, and the interface's UpdateNode always includes the entity type.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models.Credentials;

namespace ValteMex.VIM.Data.Db
{
    /// <summary>
    /// Reads and writes Orion nodes (table Nodes); used directly through its static methods or as an <see cref="INodeDAL"/>.
    /// </summary>
    public class NodeDAL : INodeDAL
    {
        /// <summary>
        /// One logger shared by all instances and static calls, used only for debug messages about
        /// writes.
        /// </summary>
        private static readonly Log log = new Log();

        public static Node GetNode(int nodeId)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(
                "SELECT NodeID, IP_Address, SNMPPort, SNMPVersion, ObjectSubType, MachineType, Vendor, VendorIcon, EntityType FROM Nodes WHERE NodeID = @nodeId"))
            {
                cmd.Parameters.Add("@nodeId", SqlDbType.Int).Value = nodeId;
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    // A node id with no row gives null; when rows exist, only the first is mapped.
                    if (!reader.Read())
                        return null;

                    // Integer columns are cast straight to the model's types: SNMPPort to uint and
                    // SNMPVersion to the SNMPVersion enum.
                    return new Node
                    {
                        ID = DatabaseFunctions.GetInt32(reader, "NodeID"),
                        IpAddress = DatabaseFunctions.GetString(reader, "IP_Address"),
                        SNMPPort = (uint)DatabaseFunctions.GetInt32(reader, "SNMPPort"),
                        SNMPVersion = (SNMPVersion)DatabaseFunctions.GetInt32(reader, "SNMPVersion"),
                        ObjectSubType = DatabaseFunctions.GetString(reader, "ObjectSubType"),
                        MachineType = DatabaseFunctions.GetString(reader, "MachineType"),
                        Vendor = DatabaseFunctions.GetString(reader, "Vendor"),
                        VendorIcon = DatabaseFunctions.GetString(reader, "VendorIcon"),
                        EntityType = DatabaseFunctions.GetString(reader, "EntityType")
                    };
                }
            }
        }

        /// <summary>
        /// Writes the node's machine type and vendor, and its entity type when updateEntityType is set.
        /// </summary>
        public static void UpdateNode(Node node, bool updateEntityType)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            log.DebugFormat("Updating node {0}", node.ID);
            // The EntityType clause appears in the text only when updateEntityType is set; with
            // false the text is UPDATE Nodes SET MachineType = @machineType, Vendor = @vendor,
            // VendorIcon = @vendorIcon WHERE NodeID = @nodeId, and the stored entity type is left
            // untouched.
            string text = "UPDATE Nodes SET MachineType = @machineType, Vendor = @vendor, VendorIcon = @vendorIcon"
                          + (updateEntityType ? ", EntityType = @entityType" : string.Empty)
                          + " WHERE NodeID = @nodeId";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(text))
            {
                cmd.Parameters.Add("@nodeId", SqlDbType.Int).Value = node.ID;
                // A null string is sent as DBNull.Value so the column becomes NULL; the vendor,
                // icon and entity type parameters follow the same rule.
                cmd.Parameters.Add("@machineType", SqlDbType.NVarChar).Value = (object)node.MachineType ?? DBNull.Value;
                cmd.Parameters.Add("@vendor", SqlDbType.NVarChar).Value = (object)node.Vendor ?? DBNull.Value;
                cmd.Parameters.Add("@vendorIcon", SqlDbType.NVarChar).Value = (object)node.VendorIcon ?? DBNull.Value;
                // The @entityType parameter is added only together with its clause in the SQL
                // text.
                if (updateEntityType)
                    cmd.Parameters.Add("@entityType", SqlDbType.NVarChar).Value = (object)node.EntityType ?? DBNull.Value;
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        public static void UpdateEntityType(int nodeId, string entityType)
        {
            log.DebugFormat("Setting entity type of node {0} to {1}", nodeId, entityType);
            using (SqlCommand cmd = SqlHelper.GetTextCommand("UPDATE Nodes SET EntityType = @entityType WHERE NodeID = @nodeId"))
            {
                cmd.Parameters.Add("@nodeId", SqlDbType.Int).Value = nodeId;
                cmd.Parameters.Add("@entityType", SqlDbType.NVarChar).Value = entityType;
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// The interface members are explicit and only forward to the static methods, so callers
        /// that hold an INodeDAL and static callers run the same SQL.
        /// </summary>
        Node INodeDAL.GetNode(int nodeId)
        {
            return GetNode(nodeId);
        }

        void INodeDAL.UpdateNode(Node node)
        {
            UpdateNode(node, true);
        }

        void INodeDAL.UpdateEntityType(int nodeId, string entityType)
        {
            UpdateEntityType(nodeId, entityType);
        }
    }
}
