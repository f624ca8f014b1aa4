/*
 * Enabled flag plus a settings string for alert notifications; OrionAlertBase maps them to the
 * NotifyEnabled and NotificationSettings columns.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Alerting
{
    [DataContract]
    public class NotificationSettings
    {
        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public string Settings { get; set; }
    }
}
