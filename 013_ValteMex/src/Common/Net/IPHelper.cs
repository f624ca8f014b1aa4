using System;
using System.Net;
using System.Net.Sockets;

namespace ValteMex.Common.Net
{
    /// <summary>
    /// Byte-wise address arithmetic for IPv4 and IPv6 ranges.
    /// </summary>
    public static class IPHelper
    {
        public static IPAddress GetSubnetAddress(IPAddress address, IPAddress mask)
        {
            return GetSubnetAddress(address.GetAddressBytes(), mask.GetAddressBytes());
        }

        public static IPAddress GetSubnetAddress(byte[] address, byte[] mask)
        {
            // Both arrays must have the same length, so an IPv4 mask cannot be applied to an IPv6
            // address.
            CheckLengths(address, mask);
            byte[] result = new byte[address.Length];
            for (int i = 0; i < address.Length; i++)
                result[i] = (byte)(address[i] & mask[i]);
            return new IPAddress(result);
        }

        public static IPAddress GetBroadcastAddress(IPAddress address, IPAddress mask)
        {
            return GetBroadcastAddress(address.GetAddressBytes(), mask.GetAddressBytes());
        }

        public static IPAddress GetBroadcastAddress(byte[] address, byte[] mask)
        {
            CheckLengths(address, mask);
            byte[] result = new byte[address.Length];
            for (int i = 0; i < address.Length; i++)
                result[i] = (byte)(address[i] | ~mask[i]);
            return new IPAddress(result);
        }

        /// <summary>
        /// True when first is lower than or equal to second, comparing from the highest byte.
        /// </summary>
        public static bool VerifyIncreasingByteArray(byte[] first, byte[] second)
        {
            CheckLengths(first, second);
            for (int i = 0; i < first.Length; i++)
            {
                // The first differing byte decides; equal arrays count as increasing.
                if (first[i] != second[i])
                    return first[i] < second[i];
            }
            return true;
        }

        /// <summary>
        /// Mask bytes for a prefix length such as "24" or "/24".
        /// </summary>
        public static byte[] GetMaskBytes(string cidrMask, AddressFamily addressFamily)
        {
            int length = addressFamily == AddressFamily.InterNetworkV6 ? 16 : 4;
            int bits;
            // Both "24" and "/24" are accepted. Prefix lengths outside 0–32, or 0–128 for IPv6,
            // throw.
            if (!int.TryParse(cidrMask.Trim().TrimStart('/'), out bits) || bits < 0 || bits > length * 8)
                throw new ArgumentException("mask is invalid", "cidrMask");

            byte[] mask = new byte[length];
            for (int i = 0; i < length; i++)
            {
                // n is the number of set bits in byte i, and the cast keeps the top n bits of
                // 0xFF00 >> n. For example, /20 gives n = 8, 8, 4, 0, which is 255.255.240.0.
                int n = Math.Min(8, Math.Max(0, bits - i * 8));
                mask[i] = (byte)(0xFF00 >> n);
            }
            return mask;
        }

        public static IPAddress GetNextIPAddress(IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            for (int i = bytes.Length - 1; i >= 0; i--)
            {
                if (++bytes[i] != 0)
                    break;
            }
            return new IPAddress(bytes);
        }

        private static void CheckLengths(byte[] first, byte[] second)
        {
            if (first.Length != second.Length)
                throw new ArgumentException("Address families must match.");
        }
    }
}
