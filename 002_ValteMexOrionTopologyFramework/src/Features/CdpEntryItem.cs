using System;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// One CDP neighbour entry as a node reported it.
	/// </summary>
	public sealed class CdpEntryItem : IEquatable<CdpEntryItem>
	{
		/// <summary>
		/// An entry naming neither an address nor a device id gives null.
		/// </summary>
		public static CdpEntryItem Create(string ipAddress, string deviceId, string devicePort, string cacheVersion)
		{
			// An entry needs an address or a device id; port and cache version may both be
			// missing.
			if (string.IsNullOrEmpty(ipAddress) && string.IsNullOrEmpty(deviceId))
				return null;

			return new CdpEntryItem(ipAddress, deviceId, devicePort, cacheVersion);
		}

		public string IpAddress { get; private set; }
		public string DeviceId { get; private set; }
		public string DevicePort { get; private set; }
		public string CacheVersion { get; private set; }

		private CdpEntryItem(string ipAddress, string deviceId, string devicePort, string cacheVersion)
		{
			IpAddress = ipAddress;
			DeviceId = deviceId;
			DevicePort = devicePort;
			CacheVersion = cacheVersion;
		}

		public bool Equals(CdpEntryItem other)
		{
			if (other == null)
				return false;

			// Exact, case-sensitive match on all four fields, unlike CdpDeviceID, which ignores
			// case.
			return string.Equals(IpAddress, other.IpAddress, StringComparison.Ordinal)
				&& string.Equals(DeviceId, other.DeviceId, StringComparison.Ordinal)
				&& string.Equals(DevicePort, other.DevicePort, StringComparison.Ordinal)
				&& string.Equals(CacheVersion, other.CacheVersion, StringComparison.Ordinal);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as CdpEntryItem);
		}

		public override int GetHashCode()
		{
			// The hash covers only address and device id, so entries that differ only in port or
			// cache version collide but stay unequal. Null fields hash as empty text.
			return (IpAddress ?? string.Empty).GetHashCode() ^ (DeviceId ?? string.Empty).GetHashCode();
		}

		public override string ToString()
		{
			// Cache version is left out of the text, so entries that differ only there print
			// alike.
			return string.Format("IP: {0} DeviceID: {1} Port: {2}", IpAddress, DeviceId, DevicePort);
		}
	}
}
