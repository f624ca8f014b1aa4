/*
 * Per-alert record of a migration. It holds the old definition's GUID string and name, the new
 * alert ID as a nullable int, a result code with messages, the migration ID, the object type, and
 * whether the old alert was enabled or canned.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Alerting
{
    /// <summary>
    /// Describes result of migrating one classic alert to new format.
    /// </summary>
    [DataContract(Name = "AlertMigrationResult")]
    public class AlertMigrationResult
    {
        [DataMember]
        public string OldAlertDefinitionIdGuid { get; set; }

        [DataMember]
        public string OldAlertName { get; set; }

        [DataMember]
        public Int32? NewAlertId { get; set; }

        [DataMember]
        public AlertMigrationCode ResultCode { get; set; }

        [DataMember]
        public AlertMigrationMessage[] Messages { get; set; }

        [DataMember]
        public bool EnabledBeforeMigration { get; set; }

        [DataMember]
        public string MigrationId { get; set; }

        [DataMember]
        public bool Canned { get; set; }

        [DataMember]
        public string ObjectType { get; set; }
    }
}
