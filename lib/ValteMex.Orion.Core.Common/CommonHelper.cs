using System;
using System.Data.SqlTypes;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace ValteMex.Orion.Core.Common
{
    public static class CommonHelper
    {
        /// <summary>
        /// The address as the GUID the database indexes it by: an IPv4 address fills the last
        /// four bytes, an IPv6 address all sixteen.
        /// </summary>
        public static SqlGuid IPtoSqlGuid(IPAddress address)
        {
            byte[] bytes = new byte[16];
            byte[] addressBytes = address.GetAddressBytes();
            Array.Copy(addressBytes, 0, bytes, bytes.Length - addressBytes.Length, addressBytes.Length);
            return new SqlGuid(bytes);
        }

        /// <summary>
        /// Resolves a host name, preferring addresses of the given family; throws when the name
        /// has no address.
        /// </summary>
        public static IPAddress GetHostAddress(string hostName, AddressFamily preferredFamily)
        {
            IPAddress[] addresses = Dns.GetHostAddresses(hostName);
            if (addresses.Length == 0)
            {
                throw new SocketException((int)SocketError.HostNotFound);
            }

            return addresses.FirstOrDefault(a => a.AddressFamily == preferredFamily) ?? addresses[0];
        }
    }
}
