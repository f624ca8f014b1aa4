using System.Linq;
using System.Net;

namespace ValteMex.Orion.Core.Common
{
    public static class IPAddressHelper
    {
        /// <summary>
        /// Turns the sixteen decimal octets of an IPv6 address as they stand in an OID index
        /// ("254.128.0. ... .1") into the address; anything else gives IPAddress.IPv6None.
        /// </summary>
        public static IPAddress EncodeIPv6DecimalDotFormatToHex(string decimalDotAddress)
        {
            var parts = (decimalDotAddress ?? string.Empty).Split('.');
            byte octet;
            if (parts.Length != 16 || !parts.All(p => byte.TryParse(p, out octet)))
                return IPAddress.IPv6None;

            return new IPAddress(parts.Select(byte.Parse).ToArray());
        }

        /// <summary>
        /// The address as the database stores it; null gives an empty text.
        /// </summary>
        public static string ToStringIp(IPAddress address)
        {
            return address == null ? string.Empty : address.ToString();
        }

        /// <summary>
        /// The address as it stands in the host part of a URI: an IPv6 address in brackets, anything else as given.
        /// </summary>
        public static string ToStringIpForUri(string ipAddress)
        {
            IPAddress address;
            if (IPAddress.TryParse(ipAddress, out address) && address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                return "[" + address + "]";
            return ipAddress;
        }

        public static string ToStringIpForUri(IPAddress address)
        {
            return ToStringIpForUri(ToStringIp(address));
        }
    }
}
