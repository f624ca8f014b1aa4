using System;
using System.Net;
using ValteMex.Orion.Topology.Framework.Common;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// IPv4 subnet mask held as its prefix length; only contiguous masks exist.
	/// </summary>
	public sealed class CidrMask : IEquatable<CidrMask>
	{
		/// <summary>
		/// Takes a dotted mask ("255.255.255.0") or a prefix length ("24"); anything else gives
		/// null.
		/// </summary>
		public static CidrMask Create(string mask)
		{
			if (string.IsNullOrEmpty(mask))
				return null;

			int prefixLength;
			if (int.TryParse(mask, out prefixLength))
				return Create(prefixLength);

			IPAddress address;
			if (!IPAddress.TryParse(mask, out address) || address.GetAddressBytes().Length != 4)
				return null;

			uint value = IpAddressHelper.ConvertIPAddressToUInt(address);
			prefixLength = 0;
			while (prefixLength < 32 && (value & (0x80000000u >> prefixLength)) != 0)
				prefixLength++;

			// A mask with holes, such as 255.0.255.0, is not a CIDR mask.
			if (MaskValue(prefixLength) != value)
				return null;

			return new CidrMask(prefixLength);
		}

		public static CidrMask Create(int prefixLength)
		{
			if (prefixLength < 0 || prefixLength > 32)
				return null;

			return new CidrMask(prefixLength);
		}

		private readonly int prefixLength;

		private CidrMask(int prefixLength)
		{
			this.prefixLength = prefixLength;
		}

		private static uint MaskValue(int prefixLength)
		{
			return prefixLength == 0 ? 0 : 0xFFFFFFFFu << (32 - prefixLength);
		}

		public int GetSubnetPrefixLength()
		{
			return prefixLength;
		}

		public IpAddress GetAsIPAddress()
		{
			return IpAddress.Create(IpAddressHelper.ConvertLongToIPAddress(MaskValue(prefixLength)));
		}

		public bool Equals(CidrMask other)
		{
			if (other == null)
				return false;

			return prefixLength == other.prefixLength;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as CidrMask);
		}

		public override int GetHashCode()
		{
			return prefixLength;
		}

		public override string ToString()
		{
			return GetAsIPAddress().ToString();
		}
	}
}
