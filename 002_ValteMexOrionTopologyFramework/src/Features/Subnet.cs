using System;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	public sealed class Subnet : IEquatable<Subnet>, IGetHash
	{
		private readonly uint subnet;
		private readonly uint subnetMask;

		public IpAddress IP { get; private set; }
		public CidrMask Mask { get; private set; }

		public static Subnet Create(IpAddress ip, CidrMask mask)
		{
			if (ip == null || mask == null)
				return null;

			if (ip.IsIPv4 == false)
				return null;
			
			// Just for IPV4
			unchecked
			{
				var ipUint = ip.IPv4Value;
				var maskUint = mask.GetAsIPAddress().IPv4Value;
				var subnetUint = ipUint & maskUint;

				return new Subnet(
					IpAddress.Create(IpAddressHelper.ConvertLongToIPAddress(subnetUint)),
					mask,
					subnetUint,
					maskUint
				);
			}
		}


		private Subnet(IpAddress subnetIp, CidrMask subnetMask, uint subnet, uint mask)
		{
			IP = subnetIp;
			Mask = subnetMask;
			this.subnet = subnet;
			this.subnetMask = mask;
		}

		public bool ContainsIP(IpAddress address)
		{
			unchecked
			{
				return (address.IPv4Value & subnetMask) == subnet;
			}
		}

		#region Equality members

		public bool Equals(Subnet other)
		{
			if (other == null)
				return false;

			return subnet == other.subnet && subnetMask == other.subnetMask;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Subnet);
		}

		public override int GetHashCode()
		{
			// XOR of the mask and the network number; collisions between different subnets are
			// separated by Equals.
			return (int)(subnetMask ^ subnet);
		}

		public int GetHash()
		{
			return GetHashCode();
		}

		#endregion

		public override string ToString()
		{
			return string.Format("{0}/{1}", IP, Mask.GetSubnetPrefixLength());
		}

		/// <summary>
		/// True when the network number is 0, for example any address with a /0 mask.
		/// </summary>
		public bool IsZero()
		{
			return subnet == 0;
		}
	}
}
