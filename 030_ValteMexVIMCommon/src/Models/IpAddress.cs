/*
 * Holds an address string and its type, and works out the IP version on demand by parsing that
 * string on every call.
 */
using System;
using System.Runtime.Serialization;
using System.Net;

namespace ValteMex.VIM.Common.Models
{
	[Serializable]
	[DataContract(Namespace = DomainModelNamespace.Namespace)]
	public class IpAddress
	{
		[DataMember]
		public string Address { get; set; }

		[DataMember]
		public IpAddressType Type { get; set; }

		public IpAddressVersion GetVersion()
		{
			// Null, empty or whitespace-only text is Undefined before any parse is tried.
			if (String.IsNullOrWhiteSpace(Address))
			{
				return IpAddressVersion.Undefined;
			}

			IPAddress parsedAddress;
			// Text that is not an IP literal, such as a host name, is Undefined.
			if (!IPAddress.TryParse(Address, out parsedAddress))
			{
				return IpAddressVersion.Undefined;
			}

			switch (parsedAddress.AddressFamily)
			{
				case System.Net.Sockets.AddressFamily.InterNetwork:
					return IpAddressVersion.IPv4;

				case System.Net.Sockets.AddressFamily.InterNetworkV6:
					return IpAddressVersion.IPv6;
			}

			// Any other address family also ends up here as Undefined.
			return IpAddressVersion.Undefined;
		}
	}
}
