/*
 * Holds the set of CDP neighbour entries a node reported and unions a duplicate node's entries
 * into the surviving node. It hashes by summing the entry hashes, so the order of the entries does
 * not matter.
 */
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// CDP neighbour entries a node reported.
	/// </summary>
	public sealed class CdpEntryItemList : HashSetBasedFeature<CdpEntryItem>, IFeatureMerge, IGetHash
	{
		public override int FeatureID
		{
			get { return FeatureId.CdpEntryItemList; }
		}

		#region IFeatureMerge Members

		/// <summary>
		/// A list is created on the existing node only when the duplicate has one. The result is
		/// true when anything was added.
		/// </summary>
		public bool Merge(INode existingNode, INode duplicate)
		{
			var existing = existingNode.GetFeature<CdpEntryItemList>(FeatureId.CdpEntryItemList);
			var other = duplicate.GetFeature<CdpEntryItemList>(FeatureId.CdpEntryItemList);

			if (other.IsNone)
				return false;

			if (existing.IsNone)
			{
				var copy = new CdpEntryItemList();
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
