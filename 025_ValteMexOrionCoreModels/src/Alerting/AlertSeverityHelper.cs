/*
 * Two helpers return the five alert severities and the five notification severities in the same
 * fixed order, from Notice first to Critical last. An index in one array therefore lines up with
 * the same index in the other.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    public class AlertSeverityHelper
    {
        /// <summary>
        /// Builds a fresh array on every call, so a caller may sort or change it without affecting
        /// other callers.
        /// </summary>
        public static AlertSeverity[] GetOrderedAlertSeverities()
        {
            return new[]
                       {
                           AlertSeverity.Notice,
                           AlertSeverity.Informational,
                           AlertSeverity.Warning,
                           AlertSeverity.Serious,
                           AlertSeverity.Critical,
                       };
    }

        public static AlertNotificationSeverity[] GetOrderedAlertNotificationSeverities()
        {
            return new[] 
                       {
                           AlertNotificationSeverity.Notice,
                           AlertNotificationSeverity.Informational,
                           AlertNotificationSeverity.Warning,
                           AlertNotificationSeverity.Serious,
                           AlertNotificationSeverity.Critical,
                       };
    }
    }
}
