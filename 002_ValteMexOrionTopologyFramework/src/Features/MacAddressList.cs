/*
 * Holds the set of hardware addresses of a node and unions in a duplicate node's addresses when
 * two nodes merge. It hashes by an order-free sum of the address hashes.
 */
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// Hardware addresses of a node. Every node starts with an empty list.
	/// </summary>
	public sealed class MacAddressList : HashSetBasedFeature<MacAddress>, IFeatureMerge, IGetHash
	{
		public override int FeatureID
		{
			get { return FeatureId.MacAddressList; }
		}

		#region IFeatureMerge Members

		/// <summary>
		/// Addresses are normalized on creation, so the same address written with different
		/// separators or case is not added twice.
		/// </summary>
		public bool Merge(INode existingNode, INode duplicate)
		{
			var existing = existingNode.GetFeature<MacAddressList>(FeatureId.MacAddressList);
			var other = duplicate.GetFeature<MacAddressList>(FeatureId.MacAddressList);

			if (other.IsNone)
				return false;

			if (existing.IsNone)
			{
				var copy = new MacAddressList();
				copy.AddRange(other.Value);
				existingNode.SetFeature(copy);
				return true;
			}

			return existing.Value.AddRange(other.Value);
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
