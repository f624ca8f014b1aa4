/*
 * A node feature with id 102 that holds a hash set of STP bridge ids. Merge adds the duplicate
 * node's ids into the existing node's list and returns AddRange's result; it reads both features
 * through Maybe.Value, so both nodes are expected to carry this feature. GetHash sums the element
 * hashes through the base class.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	public sealed class StpBridgeIDList : HashSetBasedFeature<StpBridgeID>, IFeatureMerge, IGetHash
	{
		public override int FeatureID
		{
			get { return 102; }
		}

		#region IFeatureMerge Members

		public bool Merge(INode existingNode, INode duplicate)
		{
			// The id 102 must match FeatureID, because nodes store features under that id.
			var existing = existingNode.GetFeature<StpBridgeIDList>(102).Value;
			var other = duplicate.GetFeature<StpBridgeIDList>(102).Value;

			return existing.AddRange(other);
		}

		#endregion

		#region object members

		public override string ToString()
		{
			return string.Join(", ", this);
		}

		#endregion

		#region IGetHash Members

		public int GetHash()
		{
			return ComputeHashBySum();
		}

		#endregion
	}
}
