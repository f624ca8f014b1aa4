using System;

using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Logging
{
  /// <summary>
  /// Tells discovery engine whether and what processed nodes to log.
  /// </summary>
	public sealed class LoggingFilter
	{
    /// <summary>
    /// Creates logging filter which are disabled. Nothing will be logged.
    /// </summary>
    /// <returns>Disabled logging filter.</returns>
		public static LoggingFilter CreateDisabled()
		{
      // With all filters null, IsEnabled is false and every filter rejects everything.
      return Create(null, null, null);
		}

	  /// <summary>
    /// Create logging filter which are is enabled. Selects which nodes and its features to log.
	  /// </summary>
    /// <param name="nodeFilter">Node filter. Tells which nodes log. Doesn't have to be null. Doesn't evaluate features of nodes.</param>
    /// <param name="featureFilter">Feature filter. Tells which features log. Doesn't have to be null. Doesn't depend on node.</param>
    /// <returns>Logging filter.</returns>
	  public static LoggingFilter Create(Func<INode, bool> nodeFilter, Func<IFeature, bool> featureFilter)
	  {
      // Without a link filter, links are never logged, but logging still counts as enabled when
      // either other filter is given.
      return Create(nodeFilter, featureFilter, null);
    }

    /// <summary>
    /// Create logging filter which are is enabled. Selects which nodes and its features to log.
    /// </summary>
    /// <param name="nodeFilter">Node filter. Tells which nodes log. Doesn't have to be null. Doesn't evaluate features of nodes.</param>
    /// <param name="featureFilter">Feature filter. Tells which features log. Doesn't have to be null. Doesn't depend on node.</param>
    /// <param name="linkFilter">Link filter. Tells which logging links log.</param>
    /// <returns>Logging filter.</returns>
    public static LoggingFilter Create(Func<INode, bool> nodeFilter, Func<IFeature, bool> featureFilter, Func<ILinkTo, bool> linkFilter)
    {
      // Logging is enabled when at least one filter is given; missing ones become reject-all, so
      // the properties are never null.
      return new LoggingFilter(
        nodeFilter != null || featureFilter != null || linkFilter != null,
        nodeFilter ?? LogNodeFilters.NoNode(),
        featureFilter ?? LogNodeFilters.NoFeature(),
        linkFilter ?? LogNodeFilters.NoLinks());
    }

    /// <summary>
    /// Filter to decide, whether node is logges. Return value is independent upon node's features.
    /// </summary>
    public Func<INode, bool> NodeFilter { get; private set; }

    /// <summary>
    /// Filter to decide, whether feature is logged.
    /// </summary>
    public Func<IFeature, bool> FeatureFilter { get; private set; }
    
    /// <summary>
    /// Filter for logging links.
    /// </summary>
    public Func<ILinkTo, bool> LinkFilter { get; private set; }

    /// <summary>
    /// True, if logging is enable. Node, features or links will logged.
    /// </summary>
    public bool IsEnabled { get; private set; }

    /// <summary>
    /// Callers go through Create, which has already replaced nulls; the checks guard that contract.
    /// </summary>
    private LoggingFilter(bool isEnabled, Func<INode, bool> nodeFilter, Func<IFeature, bool> featureFilter, Func<ILinkTo, bool> linkFilter)
    {
      ParameterCheck.IsNotNull(nodeFilter, "nodeFilter");
      ParameterCheck.IsNotNull(featureFilter, "featureFilter");
      ParameterCheck.IsNotNull(linkFilter, "linkFilter");

      this.IsEnabled = isEnabled;
      this.NodeFilter = nodeFilter;
      this.FeatureFilter = featureFilter;
      this.LinkFilter = linkFilter;
    }
	}
}
