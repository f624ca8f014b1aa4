using System;

using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Logging
{
  /// <summary>
  /// Gives the filter a factory, named by factoryName, builds for filterName and its parameters.
  /// </summary>
  public interface ILogFilterFactoryManager
  {
    Func<INode, bool> GetNodeFilter(string factoryName, string filterName, string filterParameters);
    Func<IFeature, bool> GetFeatureFilter(string factoryName, string filterName, string filterParameters);
    Func<ILinkTo, bool> GetLinkFilter(string factoryName, string filterName, string filterParameters);
  }
}
