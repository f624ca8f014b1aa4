/*
 * Holds the set of CDP device ids a node is known under and unions the sets of two nodes that are
 * merged. Its hash is the wrapping sum of the id hashes, so insertion order does not change it.
 */
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// CDP device ids a node is known under.
	/// </summary>
	public sealed class CdpDeviceIDList : HashSetBasedFeature<CdpDeviceID>, IFeatureMerge, IGetHash
	{
		public override int FeatureID
		{
			get { return FeatureId.CdpDeviceIDList; }
		}

		#region IFeatureMerge Members

		/// <summary>
		/// Returns true when the existing node got a new list or at least one new id, and false
		/// when the duplicate has no list.
		/// </summary>
		public bool Merge(INode existingNode, INode duplicate)
		{
			var existing = existingNode.GetFeature<CdpDeviceIDList>(FeatureId.CdpDeviceIDList);
			var other = duplicate.GetFeature<CdpDeviceIDList>(FeatureId.CdpDeviceIDList);

			if (other.IsNone)
				return false;

			if (existing.IsNone)
			{
				var copy = new CdpDeviceIDList();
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
