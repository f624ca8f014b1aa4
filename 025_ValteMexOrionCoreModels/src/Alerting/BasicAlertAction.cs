/*
 * A plain holder of one action's fields, with no logic. ActionID cannot be null, while AlertID and
 * SortOrder may be, and Extra1 to Extra4 are free strings.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    public class BasicAlertAction
    {
        public int ActionID { get; set; }
        public int? AlertID { get; set; }
        public int? SortOrder { get; set; }
        public string ActionType { get; set; }
        public string Title { get; set; }
        public string Target { get; set; }
        public string FromAddress { get; set; }
        public string TriggerMessage { get; set; }
        public string ResetMessage { get; set; }
        public string Extra1 { get; set; }
        public string Extra2 { get; set; }
        public string Extra3 { get; set; }
        public string Extra4 { get; set; }
    }
}
