using System;
using System.Linq;

using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Logging
{
  /// <summary>
  /// Offers the filters of <see cref="LogNodeFilters"/> by name, for logging configured in XML.
  /// Names match case-insensitively; an unknown name gives null.
  /// </summary>
  public sealed class LogNodeFiltersFactory : ILogFilterFactory
  {
    public string UniqueName
    {
      get { return "LogNodeFilters"; }
    }

    /// <summary>
    /// NodeWithFeature takes a feature id and NodeWithId a node id as parameters.
    /// </summary>
    public Func<INode, bool> GetNodeFilter(string filterName, string filterParameters)
    {
      switch (filterName.ToLowerInvariant())
      {
        case "allnodes":
          return LogNodeFilters.AllNodes();
        case "nonode":
          return LogNodeFilters.NoNode();
        case "nodewithfeature":
          return LogNodeFilters.NodeWithFeature(int.Parse(filterParameters));
        case "nodewithid":
          return LogNodeFilters.NodeWithId(new NID(int.Parse(filterParameters)));
        default:
          return null;
      }
    }

    /// <summary>
    /// SelectedFeatures takes the feature ids separated by semicolons, e.g. "4;6".
    /// </summary>
    public Func<IFeature, bool> GetFeatureFilter(string filterName, string filterParameters)
    {
      switch (filterName.ToLowerInvariant())
      {
        case "allfeatures":
          return LogNodeFilters.AllFeatures();
        case "nofeature":
          return LogNodeFilters.NoFeature();
        case "selectedfeatures":
          return LogNodeFilters.SelectedFeatures(filterParameters.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray());
        default:
          return null;
      }
    }

    /// <summary>
    /// LinksOfType takes the assembly-qualified name of the link type.
    /// </summary>
    public Func<ILinkTo, bool> GetLinkFilter(string filterName, string filterParameters)
    {
      switch (filterName.ToLowerInvariant())
      {
        case "alllinks":
          return LogNodeFilters.AllLinks();
        case "nolinks":
          return LogNodeFilters.NoLinks();
        case "linksoftype":
          return LogNodeFilters.LinksOfType(Type.GetType(filterParameters, true));
        default:
          return null;
      }
    }

    public override string ToString()
    {
      return UniqueName;
    }
  }
}
