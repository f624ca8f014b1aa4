/*
 * Represents a non-negative VLAN number. The static constructor builds 1024 shared instances for 0
 * through 1023, and TryCreate hands those out. Larger values get a new object on each call, but
 * value equality keeps them interchangeable. Negative numbers, and strings that int.TryParse
 * rejects, give null.
 */
using System;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	public sealed class VlanID : IEquatable<VlanID>, IGetHash
	{
		private const int BasicVlanCount = 1024;
		private static readonly VlanID[] BasicVlans;
		
		static VlanID()
		{
			BasicVlans = new VlanID[BasicVlanCount];
			for (int i = 0; i < BasicVlanCount; i++) 
				BasicVlans[i] = new VlanID(i);
		}
		

		public static VlanID TryCreate(string vlanID)
		{
			int number;
			// For example, "42" parses and returns the cached instance, while "abc" or "" fail
			// TryParse and give null.
			if ( int.TryParse(vlanID, out number) )
				return TryCreate(number);

			return null;
		}

		/// <summary>
		/// For example, 100 returns the cached BasicVlans[100], while 4000 builds a new
		/// VlanID(4000) each time. Compare with Equals rather than ==, which compares references.
		/// </summary>
		public static VlanID TryCreate(int vlanID)
		{
			if ( vlanID < 0 )
				return null;

			if (vlanID < BasicVlans.Length)
				return BasicVlans[vlanID];
			
			return new VlanID(vlanID);
		}

		private readonly int value;
		public int Value { get { return value; } }
		
		private VlanID(int value)
		{
			this.value = value;
		}

		#region Equality members

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public int GetHash()
		{
			return GetHashCode();
		}

		public bool Equals(VlanID other)
		{
			if (other == null)
				return false;

			return value == other.value;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as VlanID);
		}

		public override string ToString()
		{
			return value.ToString();
		}

		#endregion
	}
}
