/*
 * A plain holder for one suppression's ids and text fields, with no logic or checks.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    public class BasicAlertSuppression
    {
        public int EngineID { get; set; }
        public int SupID { get; set; }
        public string SupNetObject { get; set; }
        public int SupPropertyID { get; set; }
        public string SupCondition { get; set; }
        public string SupDescription { get; set; }
    }
}
