/*
 * Holds the set of IP addresses of a node and folds a duplicate node's addresses into the
 * surviving node during a merge. It hashes by a wrapping sum of the address hashes, so order does
 * not matter.
 */
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// IP addresses of a node. Every node starts with an empty list.
	/// </summary>
	public sealed class IpAddressList : HashSetBasedFeature<IpAddress>, IFeatureMerge, IGetHash
	{
		public override int FeatureID
		{
			get { return FeatureId.IpAddressList; }
		}

		#region IFeatureMerge Members

		/// <summary>
		/// Addresses compare by their bytes, so the same address parsed twice is stored only once.
		/// </summary>
		public bool Merge(INode existingNode, INode duplicate)
		{
			var existing = existingNode.GetFeature<IpAddressList>(FeatureId.IpAddressList);
			var other = duplicate.GetFeature<IpAddressList>(FeatureId.IpAddressList);

			if (other.IsNone)
				return false;

			if (existing.IsNone)
			{
				var copy = new IpAddressList();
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
