using System;
using System.Collections.Generic;
using System.Linq;

using ValteMex.Logging;

using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Logging
{
  /// <summary>
  /// Returns concrete filter function based on provided filter factory name, filter name and filter parameters.
  /// </summary>
  public sealed class LogFilterManager : ILogFilterFactoryManager
  {
    private readonly Dictionary<string, ILogFilterFactory> factoriesByName;

    /// <summary>
    /// Factory names match case-insensitively; two factories whose names differ only by case make
    /// ToDictionary throw.
    /// </summary>
    public LogFilterManager(IEnumerable<ILogFilterFactory> factories)
    {
      factoriesByName =
        factories.ToDictionary(it => it.UniqueName, it => it, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Creates and returns node filter giver by factoryName, filterName and filterParameters.
    /// </summary>
    /// <param name="factoryName">Name of filter factory.</param>
    /// <param name="filterName">Name of node filter.</param>
    /// <param name="filterParameters">Parameters for node filter.</param>
    /// <returns>Node filter</returns>
    public Func<INode, bool> GetNodeFilter(string factoryName, string filterName, string filterParameters)
    {
      // An unknown factory name is logged and answered with the reject-all filter, so a bad config
      // disables node logging instead of failing.
      ILogFilterFactory fc;
      if ((fc = factoriesByName.GetValueOrNull(factoryName)) == null)
      {
        log.ErrorFormat("Cannot find filter factory with name {0}. Default node filter returned.", factoryName);
        return LogNodeFilters.NoNode();
      }

      try
      {
        // The factory may return null for an unknown filter name or throw on bad parameters; both
        // cases end in the reject-all filter.
        var nodeFilter = fc.GetNodeFilter(filterName, filterParameters);

        if (nodeFilter == null)
        {
          log.ErrorFormat("Cannot find filter with name {0} inside factory {1}. Default node filter returned.", filterName, factoryName);
          return LogNodeFilters.NoNode();
        }

        return nodeFilter;
      }
      catch (Exception exc)
      {
        // Any exception from the factory is swallowed and logged, so filter construction never
        // fails here.
        log.Error($"Error while retrieving filter {filterName} from factory {fc}. Default node filter returned.", exc);
        return LogNodeFilters.NoNode();
      }
    }

    /// <summary>
    /// Retrieves feature filter from factory.
    /// Factory is specified by 'factoryName' parameter, filter by 'filterName' and its parameters by 'filterParameters'.
    /// </summary>
    /// <param name="factoryName">Name of filter factory.</param>
    /// <param name="filterName">Name of feature filter.</param>
    /// <param name="filterParameters">Parameters for feature filter.</param>
    /// <returns>Concrete feature filter.</returns>
    public Func<IFeature, bool> GetFeatureFilter(string factoryName, string filterName, string filterParameters)
    {
      // Same fallback rules as for node filters: a missing factory, a null filter or an exception
      // all yield the reject-all feature filter.
      ILogFilterFactory fc;
      if ((fc = factoriesByName.GetValueOrNull(factoryName)) == null)
      {
        log.ErrorFormat("Cannot find filter factory with name {0}. Default feature filter returned.", factoryName);
        return LogNodeFilters.NoFeature();
      }

      try
      {
        var filter = fc.GetFeatureFilter(filterName, filterParameters);
        if (filter == null)
        {
          log.ErrorFormat("Cannot find filter with name {0} inside factory {1}. Default feature filter returned.", filterName, factoryName);
          return LogNodeFilters.NoFeature();
        }

        return filter;
      }
      catch (Exception exc)
      {
        log.Error($"Error while retrieving filter {filterName} from factory {fc}. Default feature filter returned.", exc);
        return LogNodeFilters.NoFeature();
      }
    }

    /// <summary>
    /// Creates and returns link filter.
    /// Retrieves filter 'filterName' from factory with name 'factoryName'. If filter needs parameters, uses 'filterParameters'.
    /// </summary>
    /// <param name="factoryName">Name of filter factory.</param>
    /// <param name="filterName">Name of link filter.</param>
    /// <param name="filterParameters">Parameters for link filter.</param>
    /// <returns>Concrete link filter.</returns>
    public Func<ILinkTo, bool> GetLinkFilter(string factoryName, string filterName, string filterParameters)
    {
      // Same fallback rules as for node filters, yielding the reject-all link filter.
      ILogFilterFactory fc;
      if ((fc = factoriesByName.GetValueOrNull(factoryName)) == null)
      {
        log.ErrorFormat("Cannot find filter factory with name {0}. Default link filter returned.", factoryName);
        return LogNodeFilters.NoLinks();
      }

      try
      {
        var filter = fc.GetLinkFilter(filterName, filterParameters);
        if (filter == null)
        {
          log.ErrorFormat("Cannot find filter with name {0} inside factory {1}. Default link filter returned.", filterName, factoryName);
          return LogNodeFilters.NoLinks();
        }

        return filter;
      }
      catch (Exception exc)
      {
        log.Error($"Error while retrieving filter {filterName} from factory {fc}. Default link filter returned.", exc);
        return LogNodeFilters.NoLinks();
      }
    }

    private static readonly Log log = new Log();
  }
}
