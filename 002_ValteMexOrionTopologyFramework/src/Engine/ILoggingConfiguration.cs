using ValteMex.Orion.Topology.Framework.Logging;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	/// <summary>
	/// A separate log filter for each activity of a phase: added nodes, features, link generation
	/// and link filtering.
	/// </summary>
	public interface ILoggingConfiguration
	{
		LoggingFilter AddedNode { get; }
		LoggingFilter AddingFeatures { get; }
		LoggingFilter GeneratingLinks { get; }
		LoggingFilterLinksFiltering LinksFiltering { get; }
	}
}
