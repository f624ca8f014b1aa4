/*
 * Pairs an interface address with its CIDR mask and, optionally, the index of the interface it
 * sits on, and derives the subnet from the address and mask. Equality and hash use only the
 * address and mask. The same address seen with and without an interface index therefore counts as
 * one entry in a set such as InterfaceAddressList.
 */
using System;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// An address configured on an interface of a node, with its mask.
	/// </summary>
	public sealed class InterfaceAddress : IEquatable<InterfaceAddress>, IGetHash
	{
		/// <summary>
		/// Gives null without an address or a mask.
		/// </summary>
		public static InterfaceAddress Create(IpAddress ip, CidrMask mask, Maybe<IfIndex> ifIndex)
		{
			if (ip == null || mask == null)
				return null;

			// A null Maybe is replaced by None, so IfIndex is never null.
			return new InterfaceAddress(ip, mask, ifIndex ?? Maybe.None<IfIndex>());
		}

		public IpAddress IP { get; private set; }
		public CidrMask Mask { get; private set; }
		public Maybe<IfIndex> IfIndex { get; private set; }

		private InterfaceAddress(IpAddress ip, CidrMask mask, Maybe<IfIndex> ifIndex)
		{
			IP = ip;
			Mask = mask;
			IfIndex = ifIndex;
		}

		public Subnet GetSubnet()
		{
			return Subnet.Create(IP, Mask);
		}

		public bool Equals(InterfaceAddress other)
		{
			if (other == null)
				return false;

			return IP.Equals(other.IP) && Mask.Equals(other.Mask);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as InterfaceAddress);
		}

		public override int GetHashCode()
		{
			return IP.GetHashCode() ^ Mask.GetHashCode();
		}

		public int GetHash()
		{
			return GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("{0}/{1}", IP, Mask.GetSubnetPrefixLength());
		}
	}
}
