/*
 * Wraps a framework IPAddress for IPv4 or IPv6 and keeps its raw bytes, which drive equality,
 * hashing and the empty check. The family checks, the loopback test and the text use the wrapped
 * address. TryCreate trims and parses text, Create wraps an existing address, and each returns
 * null on null or unparseable input.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// An IPv4 or IPv6 address, compared by its bytes.
	/// </summary>
	public sealed class IpAddress : IEquatable<IpAddress>, IGetHash
	{
		private readonly IPAddress address;
		private readonly byte[] bytes;

		public static IpAddress TryCreate(string value)
		{
			IPAddress parsed;
			if (string.IsNullOrEmpty(value) || !IPAddress.TryParse(value.Trim(), out parsed))
			{
				return null;
			}

			return Create(parsed);
		}

		public static IpAddress Create(IPAddress value)
		{
			if (value == null)
			{
				return null;
			}

			return new IpAddress(value);
		}

		private IpAddress(IPAddress value)
		{
			address = value;
			bytes = value.GetAddressBytes();
		}

		public bool IsIPv4
		{
			get { return address.AddressFamily == AddressFamily.InterNetwork; }
		}

		public bool IsIPv6
		{
			get { return address.AddressFamily == AddressFamily.InterNetworkV6; }
		}

		/// <summary>
		/// The IPv4 address as a number in network order; only meaningful when IsIPv4.
		/// </summary>
		public uint IPv4Value
		{
			get { return IpAddressHelper.ConvertIPAddressToUInt(address); }
		}

		public IPAddress ToIP()
		{
			return address;
		}

		public bool IsLoopback()
		{
			return IPAddress.IsLoopback(address);
		}

		public bool IsEmpty()
		{
			return bytes.All(it => it == 0);
		}

		public bool Equals(IpAddress other)
		{
			if (other == null)
			{
				return false;
			}

			return bytes.SequenceEqual(other.bytes);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as IpAddress);
		}

		public override int GetHashCode()
		{
			int hash = 17;
			unchecked
			{
				foreach (var item in bytes)
				{
					hash = hash * 31 + item;
				}
			}

			return hash;
		}

		public int GetHash()
		{
			return GetHashCode();
		}

		public override string ToString()
		{
			return address.ToString();
		}
	}
}
