using System;

using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Logging
{
  /// <summary>
  /// A named set of logging filters; an unknown filter name gives null.
  /// </summary>
  public interface ILogFilterFactory
  {
    string UniqueName { get; }

    Func<INode, bool> GetNodeFilter(string filterName, string filterParameters);
    Func<IFeature, bool> GetFeatureFilter(string filterName, string filterParameters);
    Func<ILinkTo, bool> GetLinkFilter(string filterName, string filterParameters);
  }
}
