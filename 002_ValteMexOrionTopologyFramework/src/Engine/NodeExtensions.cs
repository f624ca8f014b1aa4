using System.Linq;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public static class NodeExtensions
	{
		/// <summary>
		/// Finds the feature by its type, for callers that do not name its id.
		/// </summary>
		public static Maybe<T> GetFeature<T>(this INode node) where T : IFeature
		{
			return node.GetFeatures().OfType<T>().FirstOrNone();
		}

		public static Maybe<T> GetFeature<T>(this INode node, FeatureID<T> featureId) where T : IFeature
		{
			return node.GetFeature<T>(featureId.Value);
		}

		public static bool HasFeature<T>(this INode node, FeatureID<T> featureId)
		{
			return node.HasFeature(featureId.Value);
		}

		/// <summary>
		/// Sets the feature only when the node has none under its id; true when it was set. A
		/// null feature is never set.
		/// </summary>
		public static bool SetFeatureIfMissing<T>(this INode node, T feature) where T : IFeature
		{
			if (feature == null || node.HasFeature(feature.FeatureID))
			{
				return false;
			}

			node.SetFeature(feature);
			return true;
		}

		public static bool SetFeatureIfMissing<T>(this INode node, Maybe<T> feature) where T : IFeature
		{
			return feature.HasValue && node.SetFeatureIfMissing(feature.Value);
		}
	}
}
