/*
 * Holds the set of addresses configured on a node's interfaces under the layer-3 address list id.
 * It merges a duplicate node's addresses into the surviving node and hashes by an order-free sum.
 */
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// Addresses configured on the interfaces of a node.
	/// </summary>
	public sealed class InterfaceAddressList : HashSetBasedFeature<InterfaceAddress>, IFeatureMerge, IGetHash
	{
		public override int FeatureID
		{
			get { return FeatureId.L3_AddressList; }
		}

		#region IFeatureMerge Members

		/// <summary>
		/// InterfaceAddress ignores the interface index in equality, so an address already present
		/// is not added again even when the duplicate's copy carries a different index.
		/// </summary>
		public bool Merge(INode existingNode, INode duplicate)
		{
			var existing = existingNode.GetFeature<InterfaceAddressList>(FeatureId.L3_AddressList);
			var other = duplicate.GetFeature<InterfaceAddressList>(FeatureId.L3_AddressList);

			if (other.IsNone)
				return false;

			if (existing.IsNone)
			{
				var copy = new InterfaceAddressList();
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
