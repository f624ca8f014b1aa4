/*
 * A node feature with id 280 that holds a hash set of Subnet values. Merge copies the duplicate
 * node's subnets into the existing node's set and returns AddRange's result. GetHash sums the
 * element hashes through the base class.
 */
using System.Linq;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Common.Collections;

namespace ValteMex.Orion.Topology.Framework.Features
{
	public sealed class SubnetMembership : HashSetBasedFeature<Subnet>, IFeatureMerge, IGetHash
	{
		public override int FeatureID
		{
			get { return 280; }
		}

		#region IFeatureMerge Members

		public bool Merge(INode existingNode, INode duplicate)
		{
			var existing = existingNode.GetFeature<SubnetMembership>(280);
			var other = duplicate.GetFeature<SubnetMembership>(280);

			return existing.Value.AddRange(other.Value);
		}	
	
		#endregion

		#region object members

		public override string ToString()
		{
			// Joins the subnets with commas; because Aggregate has no seed, an empty set throws
			// InvalidOperationException instead of returning an empty string.
			return this.Select(it => it.ToString()).Aggregate((a, b) => a + ", " + b);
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
