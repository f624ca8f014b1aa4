/*
 * Holds the logging filters for node addition, feature adding, link generation and link filtering.
 * The constructor fills the first three with LoggingFilter.Create(null, null) and the
 * link-filtering one with a disabled filter, so no property starts out null. CreateEmpty returns
 * exactly that default.
 */
using ValteMex.Orion.Topology.Framework.Logging;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public sealed class LoggingConfiguration : ILoggingConfiguration
	{
		public static ILoggingConfiguration CreateEmpty()
		{
			return new LoggingConfiguration();
		}

		public LoggingConfiguration ()
		{
			AddedNode = LoggingFilter.Create(null, null);
			AddingFeatures = LoggingFilter.Create(null, null);
			GeneratingLinks = LoggingFilter.Create(null, null);
			LinksFiltering = LoggingFilterLinksFiltering.CreateDisabled();
		}

		#region ILoggingConfiguration Members

		public LoggingFilter AddedNode { get; set; }
		public LoggingFilter AddingFeatures { get; set; }
		public LoggingFilter GeneratingLinks { get; set; }
		public LoggingFilterLinksFiltering LinksFiltering { get; set; }

		#endregion
	}
}
