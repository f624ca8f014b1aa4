/*
 * Alert severity levels, numbered 0 to 4, localized through the AlertSeverity resource entry.
 */
using ValteMex.Internationalization;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.Alerting
{
	[LocalizedByResource(typeof(Resources), "AlertSeverity")]
	public enum AlertSeverity
	{
		Informational,
		Warning,
		Critical,
		Serious,
		Notice
	}
}
