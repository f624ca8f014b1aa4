/*
 * Wraps a device interface number. TryCreate turns zero and negative numbers into null, so any
 * instance holds a positive number, which also serves directly as its hash and equality key.
 */
using System;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// Interface number of a device; only positive numbers are interfaces.
	/// </summary>
	public sealed class IfIndex : IEquatable<IfIndex>, IGetHash
	{
		/// <summary>
		/// TryCreate(0) and TryCreate(-1) give null, while TryCreate(5) gives an index of 5.
		/// </summary>
		public static IfIndex TryCreate(int value)
		{
			if (value <= 0)
			{
				return null;
			}

			return new IfIndex(value);
		}

		public int Value { get; private set; }

		private IfIndex(int value)
		{
			Value = value;
		}

		public bool Equals(IfIndex other)
		{
			if (other == null)
			{
				return false;
			}

			return Value == other.Value;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as IfIndex);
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
