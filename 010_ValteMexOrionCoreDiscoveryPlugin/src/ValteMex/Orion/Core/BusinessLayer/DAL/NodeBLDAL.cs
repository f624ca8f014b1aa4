/*
 * Maps Node objects to rows of the Nodes table and their name/value pairs in NodeSettings, and
 * asks VolumeDAL for volumes when a caller wants them. Every read goes through ReadNodes, which
 * builds one Node per row; the single-node read then adds settings and, optionally, volumes.
 * Writes build a column-to-value dictionary in GetColumns, turn its keys into bracketed column
 * names and @-parameters, and bind the values with AddParameters, so the SQL text and the
 * parameters come from the same keys. Settings are written after the node row, because they are
 * stored under its NodeID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models.Credentials;
using SnmpCredentials = ValteMex.Common.Snmp.SnmpCredentials;
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.Orion.Core.BusinessLayer.DAL
{
    /// <summary>
    /// Reads and writes rows of the Nodes table and their NodeSettings.
    /// </summary>
    public static class NodeBLDAL
    {
        /// <summary>
        /// Writes one debug line per setting in SaveNodeSettings.
        /// </summary>
        private static readonly Log log = new Log();
        /// <summary>
        /// Each key given to UpdateNodeProperty must match this pattern: a letter or underscore,
        /// then letters, digits or underscores. For example, "Caption" and "_x1" pass, while "Next
        /// Poll" and "1st" fail.
        /// </summary>
        private static readonly Regex columnName = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");

        /// <summary>
        /// Returns the node with its settings but without volumes, or null when the id matches no
        /// row.
        /// </summary>
        public static Node GetNode(int nodeId)
        {
            return GetNodeWithOptions(nodeId, false, false);
        }

        /// <summary>
        /// Returns null when there is no node of that id. Interfaces are not part of the node model,
        /// so includeInterfaces changes nothing.
        /// </summary>
        public static Node GetNodeWithOptions(int nodeId, bool includeInterfaces, bool includeVolumes)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT * FROM Nodes WHERE NodeID = @NodeID"))
            {
                command.Parameters.AddWithValue("@NodeID", nodeId);
                // FirstOrDefault takes the first row read and gives null when no row matches,
                // which skips the settings and volume loads below.
                Node node = ReadNodes(command).FirstOrDefault();
                if (node != null)
                {
                    // Settings are read only after the node is found, since they are looked up by
                    // its ID.
                    LoadNodeSettings(node);
                    if (includeVolumes)
                    {
                        node.Volumes = VolumeDAL.GetNodeVolumes(nodeId);
                    }
                }
                return node;
            }
        }

        /// <summary>
        /// Loads every node with a single query, but unlike GetNodeWithOptions it does not load
        /// NodeSettings, and includeInterfaces is not used. With includeVolumes, each node costs
        /// one more query, so 500 nodes mean 501 queries.
        /// </summary>
        public static Nodes GetNodes(bool includeInterfaces, bool includeVolumes)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT * FROM Nodes"))
            {
                Nodes nodes = ReadNodes(command);
                if (includeVolumes)
                {
                    foreach (Node node in nodes)
                    {
                        node.Volumes = VolumeDAL.GetNodeVolumes(node.ID);
                    }
                }
                return nodes;
            }
        }

        /// <summary>
        /// Inserts the node and its settings and sets its ID; when the engine already has a node
        /// with that IP address nothing is written and the ID is set to -1.
        /// </summary>
        public static void InsertNode(Node node)
        {
            // GetColumns has no NodeID key, so the database fills the identity column.
            Dictionary<string, object> columns = GetColumns(node);
            // The duplicate check and the insert run in one batch, which returns either -1 or the
            // new identity as a single scalar. A node with the same IP_Address under a different
            // EngineID is still inserted.
            string text = string.Format(@"IF EXISTS (SELECT * FROM Nodes WHERE IP_Address = @IP_Address AND EngineID = @EngineID)
  SELECT -1
ELSE
BEGIN
  INSERT INTO Nodes ({0}) VALUES ({1})
  SELECT CAST(SCOPE_IDENTITY() AS INT)
END", string.Join(", ", columns.Keys.Select(c => "[" + c + "]")), string.Join(", ", columns.Keys.Select(c => "@" + c)));

            using (SqlCommand command = SqlHelper.GetTextCommand(text))
            {
                AddParameters(command, columns);
                // The scalar becomes the node ID in both outcomes, so callers test ID for -1 to
                // detect a duplicate.
                node.ID = Convert.ToInt32(SqlHelper.ExecuteScalar(command));
            }

            // Settings are saved only for a newly inserted row; with -1 they would be stored under
            // a NodeID that no row has.
            if (node.ID != -1)
            {
                SaveNodeSettings(node);
            }
        }

        /// <summary>
        /// Overwrites every column from GetColumns, including the statistics columns, for the row
        /// with node.ID. When the ID is unknown no row changes, but SaveNodeSettings still runs.
        /// </summary>
        public static void UpdateNode(Node node)
        {
            Dictionary<string, object> columns = GetColumns(node);
            using (SqlCommand command = SqlHelper.GetTextCommand(string.Format("UPDATE Nodes SET {0} WHERE NodeID = @NodeID",
                string.Join(", ", columns.Keys.Select(c => "[" + c + "] = @" + c)))))
            {
                AddParameters(command, columns);
                command.Parameters.AddWithValue("@NodeID", node.ID);
                SqlHelper.ExecuteNonQuery(command);
            }
            SaveNodeSettings(node);
        }

        /// <summary>
        /// Writes the given columns of one node; the keys are column names of the Nodes table.
        /// </summary>
        public static void UpdateNodeProperty(IDictionary<string, object> properties, int nodeId)
        {
            // The keys are written into the SQL text rather than bound as values, so all keys are
            // checked before any SQL is built. A single bad key rejects the whole dictionary, and
            // nothing is written.
            if (properties.Keys.Any(k => !columnName.IsMatch(k)))
            {
                throw new ArgumentException("Invalid column name in node properties.", "properties");
            }

            using (SqlCommand command = SqlHelper.GetTextCommand(string.Format("UPDATE Nodes SET {0} WHERE NodeID = @NodeID",
                string.Join(", ", properties.Keys.Select(c => "[" + c + "] = @" + c)))))
            {
                // Each key doubles as its parameter name, so key Caption binds @Caption, and null
                // values become SQL NULL through AddParameters.
                AddParameters(command, properties);
                command.Parameters.AddWithValue("@NodeID", nodeId);
                SqlHelper.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Builds the column-to-value map used by both InsertNode and UpdateNode. Intervals are
        /// stored as whole numbers, truncated: PollInterval in seconds, StatCollection and
        /// TopologyPollInterval in minutes. So a PollInterval of 2.5 minutes is stored as 150, and
        /// one of 90.7 seconds as 90. IPAddress.Parse throws when IpAddress is null or not an
        /// address, before any SQL runs.
        /// </summary>
        private static Dictionary<string, object> GetColumns(Node node)
        {
            // Without read-only credentials, the SNMP columns take the values of a new
            // SnmpCredentials instead of failing on null.
            SnmpCredentials snmp = node.ReadOnlyCredentials ?? new SnmpCredentials();
            return new Dictionary<string, object>
            {
                {"EngineID", node.EngineID},
                {"IP_Address", node.IpAddress},
                {"IPAddressGUID", CommonHelper.IPtoSqlGuid(System.Net.IPAddress.Parse(node.IpAddress))},
                {"Caption", node.Caption},
                {"NodeName", node.Name},
                {"ObjectSubType", node.ObjectSubType},
                {"DynamicIP", node.DynamicIP},
                {"DNS", node.DNS},
                {"SysName", node.SysName},
                {"SysObjectID", node.SysObjectID},
                {"Description", node.Description},
                {"Location", node.Location},
                {"Contact", node.Contact},
                {"Vendor", node.Vendor},
                {"VendorIcon", node.VendorIcon},
                {"MachineType", node.MachineType},
                {"Status", node.Status},
                {"StatusLED", node.StatusLED},
                {"GroupStatus", node.GroupStatus},
                {"SNMPVersion", (int)node.SNMPVersion},
                {"SNMPPort", (int)node.SNMPPort},
                {"Community", snmp.CommunityString},
                {"SNMPV3Username", snmp.SNMPv3UserName},
                {"SNMPV3Context", snmp.SnmpV3Context},
                {"SNMPV3AuthMethod", (int)snmp.SNMPv3AuthType},
                {"SNMPV3AuthKey", snmp.SNMPv3AuthPassword},
                {"SNKWF9FksqDvgKgCms", snmp.SNMPV3AuthKeyIsPwd},
                {"SNMPV3PrivMethod", (int)snmp.SNMPv3PrivacyType},
                {"SNMPV3PrivKey", snmp.SNMPv3PrivacyPassword},
                {"SNMPV3PrivKeyIsPwd", snmp.SNMPV3PrivKeyIsPwd},
                {"Allow64BitCounters", node.Allow64BitCounters},
                {"NextPoll", node.NextPoll},
                {"NextRediscovery", node.NextRediscovery},
                {"PollInterval", (int)node.PollInterval.TotalSeconds},
                {"StatCollection", (int)node.StatCollection.TotalMinutes},
                {"TopologyPollInterval", (int)node.TopologyPollInterval.TotalMinutes},
                {"RediscoveryInterval", node.RediscoveryInterval},
                {"PercentLoss", node.PercentLoss},
                {"PercentMemoryUsed", node.PercentMemoryUsed},
                {"MemoryUsed", node.MemoryUsed},
                {"CPULoad", node.CPULoad},
                {"ResponseTime", node.ResponseTime},
                {"MinResponseTime", node.MinResponseTime},
                {"MaxResponseTime", node.MaxResponseTime},
                {"AvgResponseTime", node.AvgResponseTime},
                {"BufferNoMemThisHour", node.BufferNoMemThisHour},
                {"BufferNoMemToday", node.BufferNoMemToday},
                {"BufferSmMissThisHour", node.BufferSmMissThisHour},
                {"BufferSmMissToday", node.BufferSmMissToday},
                {"BufferMdMissThisHour", node.BufferMdMissThisHour},
                {"BufferMdMissToday", node.BufferMdMissToday},
                {"BufferBgMissThisHour", node.BufferBgMissThisHour},
                {"BufferBgMissToday", node.BufferBgMissToday},
                {"BufferLgMissThisHour", node.BufferLgMissThisHour},
                {"BufferLgMissToday", node.BufferLgMissToday},
                {"BufferHgMissThisHour", node.BufferHgMissThisHour},
                {"BufferHgMissToday", node.BufferHgMissToday}
            };
        }

        /// <summary>
        /// AddWithValue infers each SQL type from the value. A null is replaced with DBNull.Value,
        /// because a parameter holding null is sent with no value and the command fails.
        /// </summary>
        private static void AddParameters(SqlCommand command, IEnumerable<KeyValuePair<string, object>> columns)
        {
            foreach (var column in columns)
            {
                command.Parameters.AddWithValue("@" + column.Key, column.Value ?? DBNull.Value);
            }
        }

        /// <summary>
        /// Builds one Node per row, with no settings or volumes, reversing GetColumns: the stored
        /// seconds and minutes become TimeSpans again, so a PollInterval of 120 gives two minutes.
        /// Statistics columns such as CPULoad and the buffer counters are written by GetColumns but
        /// not read here, so they keep the Node defaults.
        /// </summary>
        private static Nodes ReadNodes(SqlCommand command)
        {
            var nodes = new Nodes();
            using (IDataReader reader = SqlHelper.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    // NodeSubType is parsed from the ObjectSubType text, ignoring case, with
                    // "None" as the default passed to DatabaseFunctions.GetString. Text that
                    // matches no DiscoveredNodeSubType member makes Enum.Parse throw, which ends
                    // the whole read.
                    nodes.Add(new Node
                    {
                        ID = DatabaseFunctions.GetInt32(reader, "NodeID"),
                        EngineID = DatabaseFunctions.GetInt32(reader, "EngineID"),
                        IpAddress = DatabaseFunctions.GetString(reader, "IP_Address"),
                        Caption = DatabaseFunctions.GetString(reader, "Caption"),
                        Name = DatabaseFunctions.GetString(reader, "NodeName"),
                        ObjectSubType = DatabaseFunctions.GetString(reader, "ObjectSubType"),
                        NodeSubType = (DiscoveredNodeSubType)Enum.Parse(typeof(DiscoveredNodeSubType), DatabaseFunctions.GetString(reader, "ObjectSubType", "None"), true),
                        DynamicIP = DatabaseFunctions.GetBoolean(reader, "DynamicIP"),
                        DNS = DatabaseFunctions.GetString(reader, "DNS"),
                        SysName = DatabaseFunctions.GetString(reader, "SysName"),
                        SysObjectID = DatabaseFunctions.GetString(reader, "SysObjectID"),
                        Description = DatabaseFunctions.GetString(reader, "Description"),
                        Location = DatabaseFunctions.GetString(reader, "Location"),
                        Contact = DatabaseFunctions.GetString(reader, "Contact"),
                        Vendor = DatabaseFunctions.GetString(reader, "Vendor"),
                        VendorIcon = DatabaseFunctions.GetString(reader, "VendorIcon"),
                        MachineType = DatabaseFunctions.GetString(reader, "MachineType"),
                        Status = DatabaseFunctions.GetString(reader, "Status"),
                        StatusLED = DatabaseFunctions.GetString(reader, "StatusLED"),
                        GroupStatus = DatabaseFunctions.GetString(reader, "GroupStatus"),
                        SNMPVersion = (SNMPVersion)DatabaseFunctions.GetInt32(reader, "SNMPVersion"),
                        SNMPPort = (uint)DatabaseFunctions.GetInt32(reader, "SNMPPort"),
                        ReadOnlyCredentials = new SnmpCredentials
                        {
                            CommunityString = DatabaseFunctions.GetString(reader, "Community"),
                            SNMPv3UserName = DatabaseFunctions.GetString(reader, "SNMPV3Username"),
                            SnmpV3Context = DatabaseFunctions.GetString(reader, "SNMPV3Context"),
                            SNMPv3AuthType = (SNMPv3AuthType)DatabaseFunctions.GetInt32(reader, "SNMPV3AuthMethod"),
                            SNMPv3AuthPassword = DatabaseFunctions.GetString(reader, "SNMPV3AuthKey"),
                            SNMPV3AuthKeyIsPwd = DatabaseFunctions.GetBoolean(reader, "SNKWF9FksqDvgKgCms"),
                            SNMPv3PrivacyType = (SNMPv3PrivacyType)DatabaseFunctions.GetInt32(reader, "SNMPV3PrivMethod"),
                            SNMPv3PrivacyPassword = DatabaseFunctions.GetString(reader, "SNMPV3PrivKey"),
                            SNMPV3PrivKeyIsPwd = DatabaseFunctions.GetBoolean(reader, "SNMPV3PrivKeyIsPwd")
                        },
                        Allow64BitCounters = DatabaseFunctions.GetBoolean(reader, "Allow64BitCounters"),
                        NextPoll = DatabaseFunctions.GetDateTime(reader, "NextPoll"),
                        NextRediscovery = DatabaseFunctions.GetDateTime(reader, "NextRediscovery"),
                        PollInterval = TimeSpan.FromSeconds(DatabaseFunctions.GetInt32(reader, "PollInterval")),
                        StatCollection = TimeSpan.FromMinutes(DatabaseFunctions.GetInt32(reader, "StatCollection")),
                        TopologyPollInterval = TimeSpan.FromMinutes(DatabaseFunctions.GetInt32(reader, "TopologyPollInterval")),
                        RediscoveryInterval = DatabaseFunctions.GetInt32(reader, "RediscoveryInterval")
                    });
                }
            }
            return nodes;
        }

        /// <summary>
        /// Fills node.NodeSettings from the table. Because values are assigned by name, a name read
        /// twice keeps the later value, and entries already in the dictionary but absent from the
        /// table stay.
        /// </summary>
        private static void LoadNodeSettings(Node node)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT SettingName, SettingValue FROM NodeSettings WHERE NodeID = @NodeID"))
            {
                command.Parameters.AddWithValue("@NodeID", node.ID);
                using (IDataReader reader = SqlHelper.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        node.NodeSettings[reader.GetString(0)] = DatabaseFunctions.GetString(reader, "SettingValue");
                    }
                }
            }
        }

        /// <summary>
        /// Writes each entry of node.NodeSettings with its own command, deleting any row of the
        /// same name before inserting, so each name ends with one row holding the current value.
        /// Entries that exist only in the table are left alone, so removing a key from the
        /// dictionary does not delete the setting; NodeSettingsDAL.DeleteSpecificSettingForNode
        /// does that.
        /// </summary>
        private static void SaveNodeSettings(Node node)
        {
            foreach (var setting in node.NodeSettings)
            {
                log.DebugFormat("Setting {0} of node {1}", setting.Key, node.ID);
                using (SqlCommand command = SqlHelper.GetTextCommand(@"DELETE FROM NodeSettings WHERE NodeID = @NodeID AND SettingName = @SettingName
INSERT INTO NodeSettings (NodeID, SettingName, SettingValue) VALUES (@NodeID, @SettingName, @SettingValue)"))
                {
                    command.Parameters.AddWithValue("@NodeID", node.ID);
                    command.Parameters.AddWithValue("@SettingName", setting.Key);
                    command.Parameters.AddWithValue("@SettingValue", setting.Value);
                    SqlHelper.ExecuteNonQuery(command);
                }
            }
        }
    }
}
