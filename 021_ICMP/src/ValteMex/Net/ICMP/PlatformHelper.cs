using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace ValteMex.Net.ICMP
{
    /// <summary>
    /// Reads the reply buffers filled by the ICMP functions, builds their native address
    /// structures and wraps the Winsock and system message lookups.
    /// </summary>
    internal static class PlatformHelper
    {
        // ICMP_ECHO_REPLY: Address, Status, RoundTripTime (milliseconds), ...
        private const int V4_OFFSET_ADDRESS = 0;
        /// <summary>
        /// Address takes 4 bytes at 0, so Status follows at 4 and RoundTripTime at 8.
        /// </summary>
        private const int V4_OFFSET_STATUS = 4;
        private const int V4_OFFSET_RTT = 8;

        // ICMPV6_ECHO_REPLY: IPV6_ADDRESS_EX (packed: port, flow info, address, scope id), Status, RoundTripTime
        private const int V6_OFFSET_ADDRESS = 6;
        /// <summary>
        /// Port 2 + flow info 4 puts the 16-byte address at 6. The 4-byte scope id starts at 22,
        /// the struct ends at 26, and Status is aligned to 28.
        /// </summary>
        private const int V6_OFFSET_SCOPE_ID = 22;
        private const int V6_OFFSET_STATUS = 28;
        private const int V6_OFFSET_RTT = 32;

        // sockaddr_in6: family, port, flow info, address, scope id
        private const int SIZEOF_SOCKADDR_IN6 = 28;
        /// <summary>
        /// Family 2 + port 2 + flow info 4 puts the address at 8. The scope id follows at 24 and
        /// ends at 28.
        /// </summary>
        private const int SOCKADDR_IN6_OFFSET_ADDRESS = 8;
        private const int SOCKADDR_IN6_OFFSET_SCOPE_ID = 24;

        /// <summary>
        /// Requests Winsock 2.2, with the major version in the low byte and the minor in the high
        /// byte.
        /// </summary>
        private const UInt16 WINSOCK_VERSION = 0x0202;

        private static String _winsockDesc;
        private static String _winsockVersion;

        [DllImport("ws2_32.dll")]
        private static extern Int32 WSAStartup(UInt16 versionRequested, out WSAData data);

        [DllImport("ws2_32.dll")]
        private static extern Int32 WSACleanup();

        public static String GetWinsockDesc()
        {
            // One load fills both values.
            if (_winsockDesc == null)
            {
                LoadWinsockInfo();
            }
            return _winsockDesc;
        }

        public static String GetWinsockVersion()
        {
            if (_winsockVersion == null)
            {
                LoadWinsockInfo();
            }
            return _winsockVersion;
        }

        private static void LoadWinsockInfo()
        {
            WSAData data;
            // WSAStartup returns its error code directly, since WSAGetLastError cannot be used
            // before a successful startup.
            Int32 err = WSAStartup(WINSOCK_VERSION, out data);
            if (err != 0)
            {
                throw new Win32Exception(err);
            }
            try
            {
                // The low byte holds the major version, the high byte the minor one.
                _winsockVersion = String.Format("{0}.{1}", data.wHighVersion & 0xFF, data.wHighVersion >> 8);
                _winsockDesc = data.szDescription;
            }
            finally
            {
                // Each successful WSAStartup must be paired with one WSACleanup.
                WSACleanup();
            }
        }

        public static String GetMessageText(UInt32 errorCode)
        {
            // Win32Exception looks up the system message text for the code.
            return new Win32Exception((int)errorCode).Message;
        }

        public static EchoResponse ParseResponseV4(IntPtr replyBuffer)
        {
            UInt32 status = (UInt32)Marshal.ReadInt32(replyBuffer, V4_OFFSET_STATUS);
            // Read in memory order, which IPAddress(Int64) expects on little-endian Windows, so no
            // byte swap is needed.
            UInt32 address = (UInt32)Marshal.ReadInt32(replyBuffer, V4_OFFSET_ADDRESS);
            // RTT is read only on IP_SUCCESS and is -1 otherwise. Widening through UInt32 keeps
            // large values positive.
            return new EchoResponse(
                status,
                status == (UInt32)Errors.IP_SUCCESS ? (Int64)(UInt32)Marshal.ReadInt32(replyBuffer, V4_OFFSET_RTT) : -1,
                new IPAddress(address));
        }

        public static EchoResponse ParseResponseV6(IntPtr replyBuffer)
        {
            UInt32 status = (UInt32)Marshal.ReadInt32(replyBuffer, V6_OFFSET_STATUS);
            Byte[] address = new Byte[16];
            Marshal.Copy(IntPtr.Add(replyBuffer, V6_OFFSET_ADDRESS), address, 0, address.Length);
            // The scope id is kept so link-local replies carry their zone.
            return new EchoResponse(
                status,
                status == (UInt32)Errors.IP_SUCCESS ? (Int64)(UInt32)Marshal.ReadInt32(replyBuffer, V6_OFFSET_RTT) : -1,
                new IPAddress(address, (UInt32)Marshal.ReadInt32(replyBuffer, V6_OFFSET_SCOPE_ID)));
        }

        /// <summary>
        /// Allocates a sockaddr_in6 for the address; the caller frees it with Marshal.FreeHGlobal.
        /// </summary>
        public static IntPtr AllocAndFillSockAddrV6(IPAddress address)
        {
            Byte[] bytes = new Byte[SIZEOF_SOCKADDR_IN6];
            // The family is in host byte order; port and flow info stay zero.
            BitConverter.GetBytes((UInt16)AddressFamily.InterNetworkV6).CopyTo(bytes, 0);
            // GetAddressBytes must give 16 bytes, so the address has to be IPv6.
            address.GetAddressBytes().CopyTo(bytes, SOCKADDR_IN6_OFFSET_ADDRESS);
            BitConverter.GetBytes((UInt32)address.ScopeId).CopyTo(bytes, SOCKADDR_IN6_OFFSET_SCOPE_ID);

            // Allocated only after the bytes are built, so a failure before this point leaves
            // nothing to free.
            IntPtr sockAddr = Marshal.AllocHGlobal(SIZEOF_SOCKADDR_IN6);
            Marshal.Copy(bytes, 0, sockAddr, bytes.Length);
            return sockAddr;
        }
    }
}
