/*
 * Flat record of a classic alert definition. It holds schedule fields, trigger and reset text,
 * message templates, e-mail, log and shell settings, a comma-separated suppression list parsed on
 * demand, and sequences of suppressions and actions.
 */
using System;
using System.Linq;

namespace ValteMex.Orion.Core.Models.Alerting
{
    public class BasicAlert
    {
        public int EngineID { get; set; }

        public int AlertID { get; set; }

        public Guid AlertDefID { get; set; }

        public string AlertName { get; set; }

        public bool Enabled { get; set; }

        public string AlertDescription { get; set; }

        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public string DOW { get; set; }

        public string NetObjects { get; set; }

        public int? PropertyID { get; set; }

        public string Trigger { get; set; }

        public string Reset { get; set; }

        public int? Sustained { get; set; }

        public string TriggerSubjectTemplate { get; set; }

        public string TriggerMessageTemplate { get; set; }

        public string ResetSubjectTemplate { get; set; }

        public string ResetMessageTemplate { get; set; }

        public int? Frequency { get; set; }

        public string EMailAddresses { get; set; }

        public string ReplyName { get; set; }

        public string ReplyAddress { get; set; }

        public string LogFile { get; set; }

        public string LogMessage { get; set; }

        public string ShellTrigger { get; set; }

        public string ShellReset { get; set; }

        public string SuppressionType { get; set; }

        public string Suppression { get; set; }

        public int[] SuppressionIds
        {
            get
            {
                // Parsed again on every read. "3,7" gives [3, 7], and null or "" gives an empty
                // array. int.Parse accepts surrounding spaces, so "3, 7" also works, but an empty
                // item as in "3,,7" or a non-number throws FormatException.
                return string.IsNullOrEmpty(Suppression) ? new int[0] : Suppression.Split(',').Select(int.Parse).ToArray();
            }
        }

        public bool NotifyEnabled { get; set; }

        public string NotificationSettings { get; set; }

        public System.Collections.Generic.IEnumerable<BasicAlertSuppression> Suppressions { get; set; }

        public System.Collections.Generic.IEnumerable<BasicAlertAction> Ations { get; set; }

        /// <summary>
        /// Both sequences start empty so they can be enumerated without null checks until a caller
        /// assigns something else.
        /// </summary>
        public BasicAlert()
        {
            Suppressions = Enumerable.Empty<BasicAlertSuppression>();
            Ations = Enumerable.Empty<BasicAlertAction>();
        }
    }
}
