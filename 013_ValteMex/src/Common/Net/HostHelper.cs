using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace ValteMex.Common.Net
{
    /// <summary>
    /// Checks and conversions of address text, IPv4 held as a 32 bit number.
    /// </summary>
    public static class HostHelper
    {
        /// <summary>
        /// Surrounding blanks are allowed. Parts of at most three digits keep int.Parse from
        /// overflowing; the 255 limit is checked separately.
        /// </summary>
        private static readonly Regex ipv4Format = new Regex(@"^\s*(\d{1,3})\.(\d{1,3})\.(\d{1,3})\.(\d{1,3})\s*$");

        /// <summary>
        /// Four dotted decimal parts of 0 to 255.
        /// </summary>
        public static bool IsValidIPv4Format(string address)
        {
            if (address == null)
                return false;

            Match match = ipv4Format.Match(address);
            if (!match.Success)
                return false;

            for (int i = 1; i <= 4; i++)
            {
                // A part such as 256 passes the pattern and is refused here.
                if (int.Parse(match.Groups[i].Value) > 255)
                    return false;
            }
            return true;
        }

        public static bool IsIpAddress(string address)
        {
            IPAddress ip;
            // Any form IPAddress.TryParse accepts passes, IPv6 included.
            return !String.IsNullOrEmpty(address) && IPAddress.TryParse(address.Trim(), out ip);
        }

        public static bool IsIpAddressV4(string address)
        {
            IPAddress ip;
            return !String.IsNullOrEmpty(address) && IPAddress.TryParse(address.Trim(), out ip)
                && ip.AddressFamily == AddressFamily.InterNetwork;
        }

        /// <summary>
        /// Drops blanks and leading zeros of each part, so " 010.001.002.003" gives "10.1.2.3".
        /// </summary>
        public static string NormalizeIPAddress(string address)
        {
            if (!IsValidIPv4Format(address))
                throw new FormatException(String.Format("'{0}' is not an IPv4 address", address));

            return ConvertLongToIPAddress(ConvertIPAddressToLong(address));
        }

        public static uint ConvertIPAddressToLong(string address)
        {
            if (!IsValidIPv4Format(address))
                throw new FormatException(String.Format("'{0}' is not an IPv4 address", address));

            uint result = 0;
            foreach (string part in address.Trim().Split('.'))
                result = (result << 8) | uint.Parse(part);
            return result;
        }

        public static string ConvertLongToIPAddress(uint address)
        {
            return String.Format("{0}.{1}.{2}.{3}", address >> 24, (address >> 16) & 0xFF, (address >> 8) & 0xFF, address & 0xFF);
        }
    }
}
