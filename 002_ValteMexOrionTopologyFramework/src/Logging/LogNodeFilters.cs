using System;
using System.Linq;

using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Common.Collections;

namespace ValteMex.Orion.Topology.Framework.Logging
{
	public static class LogNodeFilters
	{
    /// <summary>
    /// Node filter, which tells, that node should be selected if at least one filter from <see cref="filters"/> return true.
    /// <remarks>When any <see cref="filters"/> return true, none of remaining filters is executed.</remarks>
    /// </summary>
    /// <param name="filters">Filters to use.</param>
    /// <returns>Concrete node filter.</returns>
	  public static Func<INode, bool> OrNodeFilter(params Func<INode, bool>[] filters)
	  {
      // ToArray's result is discarded, so the returned predicate uses the caller's array; later
      // changes to that array affect the filter.
      filters.ToArray();
	    // With no filters given, Any returns false, so no node is selected.
	    return dummy => filters.Any(it => it(dummy));
	  }

    /// <summary>
    /// Node filter, which tells, that node should be selected if all filters from <see cref="filters"/> return true.
    /// <remarks>When any <see cref="filters"/> return false, none of remaining filters is executed.</remarks>
    /// </summary>
    /// <param name="filters">Filters to use.</param>
    /// <returns>Concrete node filter.</returns>
	  public static Func<INode, bool> AndNodeFilter(params Func<INode, bool>[] filters)
	  {
      filters.ToArray();

      // With no filters given, All returns true, so every node is selected.
      return dummy => filters.All(it => it(dummy));
	  }

    /// <summary>
    /// Returns all nodes.
    /// </summary>
    /// <returns>Node filter.</returns>
	  public static Func<INode, bool> AllNodes()
	  {
      return dummy => true;
    }

	  /// <summary>
    /// Doesn't return any nodes.
    /// </summary>
    /// <returns>Node filter.</returns>
    public static Func<INode, bool> NoNode()
    {
      return dummy => false;
    }

    /// <summary>
    /// Returns nodes with specified feature.
    /// </summary>
    /// <param name="featureId">Identifier of feature.</param>
    /// <returns>Node filter.</returns>
	  public static Func<INode, bool> NodeWithFeature(int featureId)
	  {
      return dummy => dummy.HasFeature(featureId);
    }

    /// <summary>
    /// Returns nodes with additional constraint on feature value.
    /// </summary>
    /// <typeparam name="T">Type of feature value.</typeparam>
    /// <param name="feature">Feature which value has to be equal with node's feature value to select the node.</param>
    /// <returns>Node filter.</returns>
	  public static Func<INode, bool> NodeWithFeatureValue<T>(T feature) where T : IEquatable<T>, IFeature
	  {
      // HasFeature is checked first so GetFeature is only called when the node has the feature.
      return dummy => dummy.HasFeature(feature.FeatureID) && dummy.GetFeature<T>(feature.FeatureID).Value.IsEqual(feature);
    }

    /// <summary>
    /// Returns node with the specified identifier.
    /// </summary>
    /// <param name="id">Unique node identifier.</param>
    /// <returns>Node filter.</returns>
    public static Func<INode, bool> NodeWithId(NID id)
    {
      return dummy => dummy.Id == id;
    }

    #region features

    /// <summary>
    /// Returns all features.
    /// </summary>
    /// <returns>Feature filter.</returns>
    public static Func<IFeature, bool> AllFeatures()
    {
      return dummy => true;
    }

    /// <summary>
    /// Returns no feature.
    /// </summary>
    /// <returns>Feature filter.</returns>
    public static Func<IFeature, bool> NoFeature()
    {
      return dummy => false;
    }

    /// <summary>
    /// Returns features with identifier from <see cref="featureIds"/> collection.
    /// </summary>
    /// <param name="featureIds">Collection of unique feature identifiers.</param>
    /// <returns>Feature filter.</returns>
    public static Func<IFeature, bool> SelectedFeatures(params int[] featureIds)
    {
      // The ids are copied into a set once, so later changes to the passed array have no effect,
      // and lookups stay fast.
      var local = featureIds.ToReadOnlySet();
      return dummy => local.Contains(dummy.FeatureID);
    }

    #endregion

    #region links

    /// <summary>
    /// Returns no link to log.
    /// </summary>
    /// <returns>Link filter.</returns>
    public static Func<ILinkTo, bool> NoLinks()
    {
      return dummy => false;
    }

    /// <summary>
    /// Returns all links.
    /// </summary>
    /// <returns>Link filter.</returns>
    public static Func<ILinkTo, bool> AllLinks()
    {
      return dummy => true;
    }

    /// <summary>
    /// Filter which returns the links of specific type. Uses IsAssignableFrom to test the type.
    /// </summary>
    public static Func<ILinkTo, bool> LinksOfType(Type linkType)
    {
      // Matches the given type and any type derived from it or implementing it.
      return dummy => linkType.IsAssignableFrom(dummy.GetType());
    }

    #endregion
	}
}
