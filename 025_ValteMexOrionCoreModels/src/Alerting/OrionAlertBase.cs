/*
 * Alert definition record that converts between a database row and a name/value map. FromReader
 * fills it from an IDataReader through DatabaseFunctions, turning frequency seconds into a
 * TimeSpan and trigger and reset XML into condition shelves. GetProperties applies the reverse
 * conversions to produce column-keyed values, and ToString prints that map. TriggerActions,
 * ResetActions and CustomProperties are neither read nor written here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Models.Actions;

namespace ValteMex.Orion.Core.Models.Alerting
{
    [DataContract]
    public sealed class OrionAlertBase
    {
        [DataMember]
        public int? AlertID { get; set; }
        [DataMember]
        public Guid AlertRefID { get; set; }
        [DataMember]
        public string Uri { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool Enabled { get; set; }
        [DataMember]
        public string ObjectType { get; set; }
        [DataMember]
        public TimeSpan Frequency { get; set; }
        [DataMember]
        public IEnumerable<AlertConditionShelve> Trigger  { get; set; }
        [DataMember]
        public IEnumerable<AlertConditionShelve> Reset { get; set; }
        [DataMember]
        public NotificationSettings NotificationSetting { get; set; }
        [DataMember]
        public DateTime LastEdit { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public IEnumerable<ActionDefinition> TriggerActions { get; set; }
        [DataMember]
        public IEnumerable<ActionDefinition> ResetActions { get; set; }

        [DataMember]
        public int Severity { get; set; }

        [DataMember]
        public string AlertMessage { get; set; }

        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public bool Canned { get; set; }

        [DataMember]
        public Dictionary<string, object> CustomProperties { get; set; }

      
        /// <summary>
        /// Throws ArgumentNullException for a null reader. It reads only the current row, so the
        /// reader must already be positioned on it.
        /// </summary>
        public static void FromReader(IDataReader reader, out OrionAlertBase result)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            
            result = new OrionAlertBase();
            result.AlertID = DatabaseFunctions.GetInt32(reader, "AlertID");
            result.AlertRefID = DatabaseFunctions.GetGuid(reader, "AlertRefID");
            result.Name = DatabaseFunctions.GetString(reader, "Name");
            result.Description = DatabaseFunctions.GetString(reader, "Description");
            result.ObjectType = DatabaseFunctions.GetString(reader, "ObjectType");
            result.Enabled = DatabaseFunctions.GetBoolean(reader, "Enabled");

            result.Canned = DatabaseFunctions.GetBoolean(reader, "Canned");
            // The column holds seconds, e.g. 300 becomes a TimeSpan of 5 minutes.
            result.Frequency = TimeSpan.FromSeconds(DatabaseFunctions.GetLong(reader, "Frequency"));
            result.Trigger = AlertConditionShelve.FromXmlStringEnumerable(DatabaseFunctions.GetString(reader, "Trigger"));
            result.Reset = AlertConditionShelve.FromXmlStringEnumerable(DatabaseFunctions.GetString(reader, "Reset"));
            result.Severity = DatabaseFunctions.GetInt32(reader, "Severity");
            result.AlertMessage = DatabaseFunctions.GetString(reader, "AlertMessage");
            // Always created here; GetProperties and ToString read NotificationSetting without a
            // null check and depend on this.
            result.NotificationSetting = new NotificationSettings
                {
                    Enabled = DatabaseFunctions.GetBoolean(reader, "NotifyEnabled"),
                    Settings = DatabaseFunctions.GetString(reader, "NotificationSettings", null)
                };
            result.LastEdit = DatabaseFunctions.GetDateTime(reader, "LastEdit", DateTimeKind.Utc);
            result.CreatedBy = DatabaseFunctions.GetString(reader, "CreatedBy", null);
            result.Category = DatabaseFunctions.GetString(reader, "Category");

            // Uri is optional: the row is searched for a column named exactly "Uri"
            // (case-sensitive), and if none exists Uri stays null. The return exits the method
            // once it is found, so any assignment placed after this loop would be skipped for rows
            // that have the column.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (reader.GetName(i) == "Uri")
                {
                    result.Uri = DatabaseFunctions.GetString(reader, i);
                    return;
                }
            }
        }

        /// <summary>
        /// Wraps the out overload and returns the new object.
        /// </summary>
        public static OrionAlertBase FromReader(IDataReader reader)
        {
            OrionAlertBase result;
            FromReader(reader, out result);
            return result;
        }

        /// <summary>
        /// Keys match the columns FromReader reads, except AlertID and Uri. NotificationSetting
        /// must be non-null. Frequency is written as whole seconds, truncated, e.g. 90.7 seconds
        /// becomes 90.
        /// </summary>
        public Dictionary<string, object> GetProperties()
        {
            return new Dictionary<string, object>
            {
                {"AlertRefID", AlertRefID},
                {"Name", Name},
                {"Description", Description},
                {"Enabled", Enabled},
                {"Frequency", (long) Frequency.TotalSeconds},
                {"ObjectType", ObjectType},
                {"Trigger", AlertConditionShelve.ToXmlStringEnumerable(Trigger)},
                {"Reset", AlertConditionShelve.ToXmlStringEnumerable(Reset)},
                {"NotifyEnabled", NotificationSetting.Enabled},
                {"NotificationSettings", NotificationSetting.Settings},
                {"Severity", Severity},
                {"AlertMessage", AlertMessage},
                {"LastEdit", LastEdit},
                {"CreatedBy", CreatedBy},
                {"Category", Category},
                {"Canned", Canned}
            };
        }

        public override string ToString()
        {
            // The output starts with the full type name and " {", adds one line per property as
            // Key=Value, and closes with " }", e.g. ending in "\nCanned=False }".
            var sb = new System.Text.StringBuilder(GetType().FullName).Append(' ').Append('{');
            foreach (var prop in GetProperties())
            {
                sb.AppendLine().Append(prop.Key).Append('=').Append(prop.Value);
            }

            return sb.Append(' ').Append('}').ToString();
        }
    }
}
