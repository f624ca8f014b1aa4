using System;

using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Logging
{
  /// <summary>
  /// Decides whether a discovered link is logged from its start node, end node and the link itself.
  /// </summary>
  public sealed class LoggingFilterLinksFiltering
  {
    private Func<INode, bool> StartNodeFilter { get; set; }
    private Func<INode, bool> EndNodeFilter { get; set; }
    private Func<ILinkTo, bool> LinkFilter { get; set; }

    public bool IsEnabled { get; private set; }

    /// <summary>
    /// Creates disabled links filtering. No discovered links will be logged.
    /// </summary>
    /// <returns>Links logging filter.</returns>
    public static LoggingFilterLinksFiltering CreateDisabled()
    {
      return LoggingFilterLinksFiltering.Create(null, null, null);
    }

    /// <summary>
    /// Creates links filtering from filters on nodes and links, which tell, whether to log 
    /// discovered links. Filtering is enabled only when all filters are provided.
    /// </summary>
    /// <param name="startNodeFilter">Filter for discovered nodes.</param>
    /// <returns>Links logging filter.</returns>
    public static LoggingFilterLinksFiltering Create(Func<INode, bool> startNodeFilter, Func<INode, bool> endNodeFilter, Func<ILinkTo, bool> linkFilter)
    {
      // Unlike LoggingFilter, enabling needs all three filters; if any is null, Accept always
      // returns false.
      return new LoggingFilterLinksFiltering(
        startNodeFilter != null && endNodeFilter != null && linkFilter != null,
        startNodeFilter ?? LogNodeFilters.NoNode(), endNodeFilter ?? LogNodeFilters.NoNode(), linkFilter ?? LogNodeFilters.NoLinks());
    }

    private LoggingFilterLinksFiltering(bool isEnabled, Func<INode, bool> startNodeFilter, Func<INode, bool> endNodeFilter, Func<ILinkTo, bool> linkFilter)
    {
      IsEnabled = isEnabled;
      StartNodeFilter = startNodeFilter;
      EndNodeFilter = endNodeFilter;
      LinkFilter = linkFilter;
    }

    /// <summary>
    /// Filters run in order start node, end node, link, and stop at the first false.
    /// </summary>
    public bool Accept(INode startNode, INode endNode, ILinkTo link)
    {
      if (!this.IsEnabled)
      {
        return false;
      }

      return this.StartNodeFilter(startNode) && this.EndNodeFilter(endNode) && this.LinkFilter(link);
    }
  }
}
