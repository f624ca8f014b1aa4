/*
 * Turns an XML filter configuration into a predicate over nodes, features or links. The three
 * public entry points differ only in which lookup of the factory manager they pass down as the
 * creator delegate. The private methods then walk the XML recursively, dispatching on element name
 * to build leaf filters from that delegate and to combine them with negation, conjunction and
 * disjunction closures. The whole tree is built when an entry point is called, so configuration
 * errors surface then, while the returned delegate runs later for each item.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Logging
{
  public sealed class LogFilterBuilderFromXml
  {
    public static Func<INode, bool> CreateForNode(ILogFilterFactoryManager factory, XElement filterCfg)
    {
      return getRootFilter(factory.GetNodeFilter, filterCfg);
    }

    public static Func<IFeature, bool> CreateForFeature(ILogFilterFactoryManager factory, XElement filterCfg)
    {
      return getRootFilter(factory.GetFeatureFilter, filterCfg);
    }

    public static Func<ILinkTo, bool> CreateForLink(ILogFilterFactoryManager factory, XElement filterCfg)
    {
      return getRootFilter(factory.GetLinkFilter, filterCfg);
    }

    /// <summary>
    /// The configuration element must wrap exactly one filter element; only element children count,
    /// so text and XML comments around it are ignored.
    /// </summary>
    private static Func<T, bool> getRootFilter<T>(Func<string, string, string, Func<T, bool>> creator, XElement elem)
    {
      // get sub-elements
      var elements = elem.Nodes().Where(it => it.NodeType == XmlNodeType.Element).Cast<XElement>().ToArray();

      if (elements.Count() != 1)
      {
        throw new ArgumentException("Filter element can have only one element.");
      }

      // get xml element
      var p = elements.First();

      // return appropriate filter
      return getFilter(creator, p);
    }

    /// <summary>
    /// Element names match case-insensitively; "notFilter" is a shorthand that negates a single
    /// leaf, whereas "not" wraps any sub-filter, so a "not" element may contain an "and" element.
    /// </summary>
    private static Func<T, bool> getFilter<T>(Func<string, string, string, Func<T, bool>> creator, XElement item)
    {
      if (item.Name.LocalName.Equals("filter", StringComparison.OrdinalIgnoreCase))
      {
        return getSimpleFilter(creator, item);
      }

      if (item.Name.LocalName.Equals("notFilter", StringComparison.OrdinalIgnoreCase))
      {
        return createNot(getSimpleFilter(creator, item));
      }

      if (item.Name.LocalName.Equals("and", StringComparison.OrdinalIgnoreCase))
      {
        return getAndFilter(creator, item);
      }

      if (item.Name.LocalName.Equals("or", StringComparison.OrdinalIgnoreCase))
      {
        return getOrFilter(creator, item);
      }

      if (item.Name.LocalName.Equals("not", StringComparison.OrdinalIgnoreCase))
      {
        return getNotFilter(creator, item);
      }

      throw new ArgumentException("Unknown filter " + item.Name.LocalName);
    }

    private static Func<T, bool> getNotFilter<T>(Func<string, string, string, Func<T, bool>> creator, XElement filter)
    {
      // get sub-elements
      var elements = filter.Nodes().Where(it => it.NodeType == XmlNodeType.Element).Cast<XElement>().ToArray();

      if (elements.Count() != 1)
      {
        throw new ArgumentException("NOT filter has to have exactly one sub-filter.");
      }

      return createNot(getFilter(creator, elements.First()));
    }

    private static Func<T, bool> getAndFilter<T>(Func<string, string, string, Func<T, bool>> creator, XElement filter)
    {
      // get sub-elements
      var elements = filter.Nodes().Where(it => it.NodeType == XmlNodeType.Element).Cast<XElement>().ToArray();

      if (!elements.Any())
      {
        throw new ArgumentException("AND filter has to have at least one sub-filter.");
      }

      // Every sub-filter is built right away, so an unknown element name deep in the tree throws
      // here rather than at evaluation; for example an "and" holding a "filter" and a "notFilter"
      // accepts an item only when the first leaf returns true and the second returns false.
      return makeAnd((elements.Select(it => getFilter(creator, it))).ToArray());
    }

    private static Func<T, bool> getOrFilter<T>(Func<string, string, string, Func<T, bool>> creator, XElement filter)
    {
      // get sub-elements
      var elements = filter.Nodes().Where(it => it.NodeType == XmlNodeType.Element).Cast<XElement>().ToArray();

      if (!elements.Any())
      {
        throw new ArgumentException("OR filter has to have at least one sub-filter.");
      }

      return makeOr((elements.Select(it => getFilter(creator, it))).ToArray());
    }

    /// <summary>
    /// All stops at the first false, so later filters are not called for that item; makeOr likewise
    /// stops at the first true.
    /// </summary>
    private static Func<T, bool> makeAnd<T>(Func<T, bool>[] fces)
    {
      return it => (fces.All(fce => fce(it)));
    }

    private static Func<T, bool> makeOr<T>(Func<T, bool>[] fces)
    {
      return it => (fces.Any(fce => fce(it)));
    }

    /// <summary>
    /// Each attribute must be present, since a missing one makes Attribute return null and reading
    /// Value then throws.
    /// </summary>
    private static Func<T, bool> getSimpleFilter<T>(Func<string, string, string, Func<T, bool>> creator, XElement filter)
    {
      // get filter elements
      string fcGroup = filter.Attribute("factory").Value;
      string fc = filter.Attribute("filter").Value;
      string pars = filter.Attribute("parameters").Value;

      return creator(fcGroup, fc, pars);
    }

    private static Func<T, bool> createNot<T>(Func<T, bool> fce)
    {
      return it => !fce(it);
    }
  }
}
