/*
 * Wraps a node's database id as a feature stored under FeatureId.NodeID. TryCreate rejects zero
 * and negative values with null, so every instance holds a positive id. Equality compares that id,
 * and the hash returns it as is.
 */
using System;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// The id a node has in the product's database; only positive ids exist.
	/// </summary>
	public sealed class NodeID : IFeature, IEquatable<NodeID>, IGetHash
	{
		/// <summary>
		/// TryCreate(0) gives null, and TryCreate(42) gives an id of 42.
		/// </summary>
		public static NodeID TryCreate(int value)
		{
			if (value <= 0)
			{
				return null;
			}

			return new NodeID(value);
		}

		public int Value { get; private set; }

		private NodeID(int value)
		{
			Value = value;
		}

		public int FeatureID
		{
			get { return FeatureId.NodeID; }
		}

		public bool Equals(NodeID other)
		{
			if (other == null)
			{
				return false;
			}

			return Value == other.Value;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as NodeID);
		}

		public override int GetHashCode()
		{
			return Value;
		}

		public int GetHash()
		{
			return GetHashCode();
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
