/*
 * Severity levels of alert notifications, with display names taken from the localized resource
 * named AlertNotificationSeverity.
 */
using ValteMex.Internationalization;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.Alerting
{
	[LocalizedByResource(typeof(Resources), "AlertNotificationSeverity")]
	public enum AlertNotificationSeverity
	{
		Informational,
		Warning,
		Critical,
		Serious, 
		Notice
	}
}
