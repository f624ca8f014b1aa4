/*
 * Wraps a bridge's own MAC address as a node feature. Instances come only from Create, which turns
 * a null address into a null feature, so the wrapped address is never null, and equality, hash and
 * text all defer to it.
 */
using System;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// The MAC address a bridge uses as its own, FeatureID 300.
	/// </summary>
	public sealed class BaseBridgeAddress : IFeature, IEquatable<BaseBridgeAddress>, IGetHash
	{
		private readonly MacAddress mac;

		/// <summary>
		/// A null result lets callers skip setting the feature, for example through
		/// SetFeatureIfMissing, which ignores a null feature.
		/// </summary>
		public static BaseBridgeAddress Create(MacAddress mac)
		{
			if (mac == null)
				return null;

			return new BaseBridgeAddress(mac);
		}

		private BaseBridgeAddress(MacAddress mac)
		{
			this.mac = mac;
		}

		public MacAddress ToMAC()
		{
			return mac;
		}

		public int FeatureID
		{
			get { return FeatureId.BaseBridgeAddress; }
		}

		public bool Equals(BaseBridgeAddress other)
		{
			if (other == null)
				return false;

			return mac.Equals(other.mac);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as BaseBridgeAddress);
		}

		public override int GetHashCode()
		{
			return mac.GetHashCode();
		}

		public int GetHash()
		{
			return GetHashCode();
		}

		public override string ToString()
		{
			return mac.ToString();
		}
	}
}
