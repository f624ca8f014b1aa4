/*
 * Wraps an int node id in a value type, so ids are compared, ordered, hashed and printed by that
 * int alone. Two NIDs built from the same number are interchangeable as dictionary keys.
 */
using System;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public struct NID : IEquatable<NID>, IComparable<NID>
	{
		/// <summary>
		/// default(NID) holds 0, while NodeFactory numbers the nodes it creates from 1 upward.
		/// </summary>
		private readonly int value;

		public int Value
		{
			get { return this.value; }
		}

		public NID(int value)
		{
			this.value = value;
		}

		#region IEquatable<NID> Members

		public bool Equals(NID other)
		{
			return value == other.value;
		}

		public override bool Equals(object obj)
		{
			return obj is NID && Equals((NID) obj);
		}

		public override int GetHashCode()
		{
			// The hash is the id itself, so distinct ids always get distinct hashes.
			return value;
		}

		#endregion

		#region IComparable<NID> Members

		public int CompareTo(NID other)
		{
			return value.CompareTo(other.value);
		}

		#endregion

		public override string ToString()
		{
			return value.ToString();
		}

		public static bool operator ==(NID id1, NID id2)
		{
			return id1.value == id2.value;
		}

		public static bool operator !=(NID id1, NID id2)
		{
			return id1.value != id2.value;
		}
	}
}
